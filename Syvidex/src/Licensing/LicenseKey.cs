/*
 * Builds and parses license keys of the form XXXX-XXXX-XXXX-XXXX-XXXX. The groups are four
 * characters of application code, hex groups for the date, the license number and a checksum of
 * the normalized company name, and last a checksum of the first sixteen characters. ToString
 * assembles the key from the fields, and Parse checks its shape and final checksum before
 * restoring the fields. Since a parsed key carries no name, CompanyNameMatch compares a given name
 * against the stored name checksum.
 */
using System;
using System.Text;
using System.Globalization;

namespace Syvidex.Licensing
{
    public sealed class LicenseKey
    {
        private int licenseno = 0;
        private string applicationcode = string.Empty;
        private string companyname = string.Empty;
        private string companynamechecksum = "0000";
        private DateTime licensedate = new DateTime(2000, 1, 1);

        public LicenseKey()
        {
        }

        public LicenseKey(string applicationcode, int licenseno, string companyname)
        {
            this.ApplicationCode = applicationcode;
            this.LicenseNo = licenseno;
            this.CompanyName = companyname;
        }

        /// <summary>
        /// Accepts only 24 characters with dashes at positions 4, 9, 14 and 19. After the dashes
        /// are removed: 0-3 is the code, 4-7 the days since 2000-01-01, 8-11 the license number,
        /// 12-15 the name checksum and 16-19 the checksum. Private fields are set directly, which
        /// skips the property checks.
        /// </summary>
        public static LicenseKey Parse(string licensekey)
        {
            if (licensekey.Length == 24 
                && licensekey[4] == '-' 
                && licensekey[9] == '-' 
                && licensekey[14] == '-' 
                && licensekey[19] == '-')
            {
                string keycode = licensekey.Replace("-", "");

                // GetHexValue yields uppercase digits, so the checksum group in the key must be
                // uppercase hex to match.
                if (GetHexValue(Function.GetStringCheckSum(keycode.Substring(0,16))) == keycode.Substring(16, 4))
                {
                    return new LicenseKey()
                    {
                        applicationcode = keycode.Substring(0, 4),
                        licensedate = DecodeDate(keycode.Substring(4, 4)),
                        licenseno = Convert.ToInt32(keycode.Substring(8, 4), 16),
                        companyname = "",
                        companynamechecksum = keycode.Substring(12, 4)
                    };
                }
                else
                    throw new Exception("Invalid licence key check sum.");
            }
            else
                throw new Exception("Invalid licence key format.");
        }

        public bool CompanyNameMatch(string companyname)
        {
            return this.companynamechecksum == GetHexValue(Function.GetStringCheckSum(FormatCompanyName(companyname)));
        }

        #region Static Methods

        /// <summary>
        /// Days since 2000-01-01 as four hex digits: 2000-01-31 is 30 days, giving "001E". The
        /// 2000-2099 range that LicenseDate enforces keeps the count below 65536.
        /// </summary>
        private static string EncodeDate(DateTime date)
        {
            ushort datecode = (ushort)(date - new DateTime(2000, 1, 1)).Days;
            return GetHexValue(datecode);
        }

        private static DateTime DecodeDate(string encodeddate)
        {
            int datecode = Convert.ToInt32(encodeddate,16);
            return new DateTime(2000, 1, 1).AddDays(datecode);
        }

        /// <summary>
        /// Hex padded to four digits and upper-cased, so 255 becomes "00FF".
        /// </summary>
        private static string GetHexValue(ushort value)
        {
            return Convert.ToString(value, 16).PadLeft(4, '0').ToUpper();
        }

        /// <summary>
        /// Normalizes the name so spacing and case don't change the checksum: " Foo Bar " becomes
        /// "FOOBAR".
        /// </summary>
        private static string FormatCompanyName(string data)
        {
            return data.Trim().ToUpper(CultureInfo.InvariantCulture).Replace(" ", "");
        }

        #endregion

        /// <summary>
        /// Dashes are inserted from the highest position down, so each insertion leaves the earlier
        /// positions unchanged.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // A default-constructed key has an empty code, which pads to "0000".
            sb.Append(applicationcode.PadRight(4, '0'));
            sb.Append(EncodeDate(licensedate));
            sb.Append(GetHexValue((ushort)licenseno));
            sb.Append(companynamechecksum);
            sb.Append(GetHexValue(Function.GetStringCheckSum(sb.ToString())));

            sb.Insert(16, "-");
            sb.Insert(12, "-");
            sb.Insert(8, "-");
            sb.Insert(4, "-");

            return sb.ToString();
        }

        #region Properties

        public string ApplicationCode
        {
            get
            {
                return this.applicationcode;
            }

            set
            {
                if (value.Length == 4)
                {
                    this.applicationcode = value;
                }
                else
                    throw new Exception("Invalid application code.");
            }
        }

        public int LicenseNo
        {
            get
            {
                return this.licenseno;
            }
            set
            {
                if (value >= 0 && value <= 65535)
                {
                    this.licenseno = value;
                }
                else
                    throw new Exception("Invalid licence number.");
            }
        }

        /// <summary>
        /// Setting the name recomputes the checksum that ToString writes and CompanyNameMatch
        /// compares.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this.companyname;
            }
            set
            {
                this.companyname = value;
                this.companynamechecksum = GetHexValue(Function.GetStringCheckSum(FormatCompanyName(this.companyname)));
            }
        }

        public DateTime LicenseDate
        {
            get
            {
                return this.licensedate;
            }
            set
            {
                if (value >= new DateTime(2000, 1, 1) && value <= new DateTime(2099, 12, 31))
                    this.licensedate = value;
                else
                    throw new Exception("Invalid licence date.");
            }
        } 

        #endregion
    }
}
