/*
 * Empty subclass putting the EasyAR base QR code scanner in the menu.
 */
using UnityEngine;
namespace EasyAR
{
    [AddComponentMenu ("EasyAR/EasyAR QRCodeScanner")]
    public class QRCodeScannerBehaviour : QRCodeScannerBaseBehaviour
    {
    }
}
