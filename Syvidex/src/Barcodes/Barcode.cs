using System;

namespace Syvidex.Barcodes
{
    /// <summary>
    /// Provides methods for handling barcodes.
    /// </summary>
    public static class Barcode
    {
        public static readonly char FNC1 = '\'';
        /// <summary>
        /// Calculates the check sum digit of a barcode.
        /// </summary>
        /// <param name="code">The barcode string.</param>
        public static char CalculateCheckSum(string code)
        {
            if (code.Length > 0)
            {
                string digits = "0123456789";
                // The weights count from the right: the rightmost digit gets weight 3 and the
                // digits then alternate 1 and 3.
                int tempOddEven = code.Length & 1; // tempOddEven = code.Length % 2
                int[] addTempTab = new int[2] { 0, 0 }; // addTempTab[0] - sum of positions matching the condition, addTempTab[1] - sum of the rest

                // Check for the correctness of the code and number addition
                for (int i = code.Length - 1; i > -1; i--)
                {
                    if (digits.IndexOf(code[i]) < 0) throw new Exception("Invalid characters in code.");
                    // Throws on any non-digit character before anything is summed.
                    addTempTab[((i & 1) == tempOddEven) ? 0 : 1] += byte.Parse(code[i].ToString());
                }

                // Multiply the sum of numbers in unconditional attitude with a value of 3
                int tempValue = addTempTab[1] * 3 + addTempTab[0];

                // Calculate how much the amount is filled to 10
                int tempCheckSum = 10 - tempValue % 10;

                // If the sum is 10, the check sum is 0
                return (((tempCheckSum > 9) ? 0 : tempCheckSum).ToString())[0];
            }
            throw new Exception("The code is empty.");
        }

        /// <summary>
        /// Calculates check sum and append it to barcode string.
        /// </summary>
        /// <param name="code">The barcode string.</param>
        public static string GetCheckSum(string code)
        {
            return code + CalculateCheckSum(code).ToString();
        }

        /// <summary>
        /// Identifies the barcode format of the specific barcode string.
        /// </summary>
        /// <param name="code">The barcode string.</param>
        public static BarcodeSymbology Identify(string code)
        {            
            BarcodeSymbology symbology = BarcodeSymbology.None;
            if (code.Length >= 3)
            {
                // A symbology identifier is the prefix character followed by a letter and a
                // modifier digit, for example "]C1".
                if (code.StartsWith("]") || code.StartsWith("¨"))
                {
                    switch (System.Char.ToUpper(code[1]))
                    {
                        case 'A':
                            symbology = BarcodeSymbology.Code39;
                            break;
                        case 'C':
                            switch (code[2])
                            {
                                case '0':
                                    symbology = BarcodeSymbology.Code128;
                                    break;
                                case '1':
                                    symbology = BarcodeSymbology.GS1_128;
                                    break;
                            }
                            break;                        
                        case 'E':
                            symbology = BarcodeSymbology.EanUpc;
                            break;                        
                        case 'Q':
                            switch (code[2])
                            {
                                case '1':
                                    symbology = BarcodeSymbology.QRCode;
                                    break;
                                case '3':
                                    symbology = BarcodeSymbology.GS1_QR;
                                    break;
                            }
                            break;
                        case 'D':
                            switch (code[2])
                            {
                                case '2':
                                    symbology = BarcodeSymbology.GS1_DataMatrix;
                                    break;
                            }
                            break;
                    }
                }
            }
            return symbology;
        }

        /// <summary>
        /// Removes barcode identifier.
        /// </summary>
        /// <param name="code">The barcode string with identifier.</param>
        public static string RemoveIdentifier(string code)
        {
            // The identifier is always three characters, with either prefix.
            if ((code.StartsWith("]") || code.StartsWith("¨")) && code.Length >= 3)
            {
                code = code.Remove(0, 3);
            }
            return code;
        }

        /// <summary>
        /// Identify barcode symbology and remove identifier.
        /// </summary>
        /// <param name="code">The barcode string with idenfiier</param>
        public static BarcodeSymbology ExtractIdentifier(ref string code)
        {
            BarcodeSymbology symbology = Identify(code);
            if (symbology != BarcodeSymbology.None)
            {
                code = RemoveIdentifier(code);
            }
            return symbology;
        }

        /// <summary>
        /// Creates a consumer barcode, ISO 04004:1995.
        /// </summary>
        /// <param name="type">Consumer barcode type.</param>
        /// <param name="data">Data for barcode.</param>
        /// <param name="value">Value for barcode.</param>
        /// <param name="addchecksum">Whether it should automatically append a check sum digit.</param>
        public static string CreateConsumerBarcode(ConsumerBarcodeType type, string data, double value, bool addchecksum)
        {
            if (type != ConsumerBarcodeType.PriceCode && type != ConsumerBarcodeType.WeightCode)
            {
                throw new ArgumentException("Barcode type not supported.");
            }
            if (data.Length > 6)
            {
                throw new ArgumentException("Barcode data is to long.");
            }

            if (value < 0.0) // Do not accept negative values
            {
                throw new ArgumentException("Negative values is not allowed.");
            }

            // Data becomes exactly 6 digits, so the result is 2 + 6 + 4 = 12 digits, or 13 with a
            // check digit.
            data = data.PadLeft(6, '0');
            int PositionOfPeriod = 0;
            int PeriodLen = 0;

            // For now we only support PriceCode and WeightCode

            int CodeTyp = 20; // "20" - because of the first two codes is 2 and 0 or 2 and 3

            switch (type)
            {
                case ConsumerBarcodeType.PriceCode:
                    if (value > 9999.0) // per definition AABBBBC - max 9999
                    {
                        throw new ArgumentException("Value is to high");
                    }
                    // The second digit of the prefix gives the number of decimals. A price of 12.5
                    // gives "20" and "1250"; a price of 1234 gives "22" and "1234".
                    if (value >= 1000)
                    {
                        PositionOfPeriod = 0;
                    }
                    else if (value >= 100)        {
                        PositionOfPeriod = 1;
                    }
                    else
                    {
                        PositionOfPeriod = 2;
                    }
                    PeriodLen = 2 - PositionOfPeriod;    
                    CodeTyp += PeriodLen;
                    break;
                case ConsumerBarcodeType.WeightCode:                    
                    if (value > 999.9) // per definition AABBBBC - max 999.9
                    {
                        throw new ArgumentException("Value is to high");
                    }                    
                    // Weight prefixes start at 23. A weight of 5.25 gives "23" and "5250"; a
                    // weight of 123.4 gives "25" and "1234".
                    CodeTyp += 3;
                    if (value >= 100)
                    {
                        PositionOfPeriod = 1;
                    }
                    else if (value >= 10)
                    {
                        PositionOfPeriod = 2;
                    }else{
                        PositionOfPeriod = 3;
                    }
                    PeriodLen = 3 - PositionOfPeriod;
                    CodeTyp += PeriodLen;
                    break;
            }
            string barcode = CodeTyp.ToString() + data + Barcode.FormatDouble(value, 4, PositionOfPeriod);
            if (addchecksum)
            {
                return Barcode.GetCheckSum(barcode);
            }
            return barcode;
        }

        /// <summary>
        /// Formats the double so it can be used within a barcode. The decimal period is not included.
        /// </summary>
        /// <param name="value">Value to format.</param>
        /// <param name="length">Final length of barcode in digits.</param>
        /// <param name="decimals">Period position in digits.</param>
        public static string FormatDouble(double value, int length, int decimals)
        {
            int valueModifier = 1;
            switch (decimals)
            {
                case 1:
                    valueModifier = 10;
                    break;
                case 2:
                    valueModifier = 100;
                    break;
                case 3:
                    valueModifier = 1000;
                    break;
            }
            // Convert.ToInt32 rounds halves to the nearest even number. A value that needs more
            // than length digits is not cut short and makes the result longer.
            return Convert.ToInt32(value * valueModifier).ToString().PadLeft(length, '0');
        }

        /// <summary>
        /// Determines whether supplied string includes valid check sum digit.
        /// </summary>
        /// <param name="code">The string to check.</param>
        public static bool IsValidCheckSum(string code)
        {
            if (String.IsNullOrEmpty(code))
            {
                return false;
            }
            // The last character is compared with the digit worked out from all characters before
            // it. A non-digit anywhere before it throws instead of returning false.
            return code[code.Length - 1] == CalculateCheckSum(code.Substring(0, code.Length - 1));
        }               
    }
}
