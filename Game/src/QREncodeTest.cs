using QRCoder;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene object GameQRcode finds by name: draws a text as a QR code into a RawImage, one
/// pixel a module, black on white.
/// </summary>
public class QREncodeTest : MonoBehaviour
{
    public void Encode(RawImage image, string text)
    {
        using var generator = new QRCodeGenerator();
        using QRCodeData data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M);
        var matrix = data.ModuleMatrix;
        int size = matrix.Count;
        var texture = new Texture2D(size, size);
        for (int y = 0; y < size; y++)
        {
            for (int x = 0; x < size; x++)
            {
                // Texture rows run bottom-up, the matrix's top-down.
                texture.SetPixel(x, size - 1 - y, matrix[y][x] ? Color.black : Color.white);
            }
        }
        texture.Apply();
        image.texture = texture;
    }
}
