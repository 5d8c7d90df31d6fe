// Stand-in for the BarcodeLib package (Barcode.Encode), which is not served for this build.
// Only what the project calls is here: an EAN-13 image, whose encoding is done by ZXing.Net.
using System;
using System.Drawing;
using System.Linq;
using ZXing;
using ZXing.Common;

namespace BarcodeLib
{
    public enum TYPE { EAN13 }

    public class Barcode
    {
        /// <summary>
        /// EAN-13 of 12 digits (the check digit is added) or 13 digits; other text throws.
        /// </summary>
        public Image Encode(TYPE type, string data)
        {
            if (data == null || !(data.Length == 12 || data.Length == 13) || !data.All(char.IsDigit))
                throw new ArgumentException("EAN-13 takes 12 or 13 digits");
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.EAN_13,
                Options = new EncodingOptions { Width = 300, Height = 100, Margin = 10 }
            };
            return writer.Write(data);
        }
    }
}
