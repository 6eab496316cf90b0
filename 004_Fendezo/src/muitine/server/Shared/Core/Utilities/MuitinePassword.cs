/*
 * Checks and updates a stored user record whose password, settings and integrity are held as plain
 * integers. CheckSum1 keeps a CRC-based value of code, name and password, CheckSum2 and CheckSum4
 * hide two booleans in the parity of their digit sums, and CheckSum3 covers the rest and must
 * match for CheckPassword to pass. Any change to these fields must be followed by UpdateCheckSum,
 * which ChangePassword calls itself but the boolean setters don't.
 */
using System;
using System.Text;

namespace muitine.server.Shared.Core.Utilities
{
    public class EncodedPassword
    {
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public int CheckSum1 { get; set; }
        public int CheckSum2 { get; set; }
        public int CheckSum3 { get; set; }
        public int CheckSum4 { get; set; }
        public bool IsLoaded { get; set; }
    }

    public class MuitinePassword
    {
        public MuitinePassword(EncodedPassword encoded)
        {
            EncodedPassword = encoded;
        }

        public EncodedPassword EncodedPassword { get; }

        public bool IsPasswordMode { get; set; }

        public bool IsAdministrator
        {
            get => CheckParity(EncodedPassword.CheckSum4) != 0;
            set
            {
                // A user code of 00 is always stored as true, whatever value is given.
                var isAdmin = EncodedPassword?.UserCode == "00" ? true : value;
                EncodeBoolean(isAdmin, 30000, 39999, () => EncodedPassword.CheckSum4, (intValue) => EncodedPassword.CheckSum4 = intValue);
            }
        }

        public bool CheckPassword(string password)
        {
            // A non-blank password is refused when none is required.
            if (!IsPasswordRequired && !string.IsNullOrWhiteSpace(password))
                return false;
            // Rejects the record if its code, name or stored checksums changed without
            // UpdateCheckSum being called.
            if (CalculateUserInfoCheckSum(EncodedPassword) != EncodedPassword.CheckSum3) return false;

            if (IsPasswordRequired)
            {
                if (!TestPassword(EncodedPassword.UserCode, EncodedPassword.UserName, password, EncodedPassword.CheckSum1))
                    return false;
            }

            return true;
        }

        public void SetIsLoaded(bool value)
        {
            EncodedPassword.IsLoaded = value;
        }

        public void UpdateCheckSum()
        {
            EncodedPassword.CheckSum3 = CalculateUserInfoCheckSum(EncodedPassword);
        }

        public void ChangePassword(string password)
        {
            EncodedPassword.CheckSum1 = (int)CalculatePasswordCheckSum(EncodedPassword.UserCode, EncodedPassword.UserName, password);
            UpdateCheckSum();
        }

        public bool IsPasswordRequired
        {
            get
            {
                // A user code of 00 always requires a password, whatever CheckSum2 holds.
                if (EncodedPassword.UserCode == "00")
                    return true;

                return CheckParity(EncodedPassword.CheckSum2) != 0;
            }

            set
            {
                // Read before encoding, so IsPasswordMode follows only a real change on a loaded
                // record.
                var oldValue = CheckParity(EncodedPassword.CheckSum2) != 0;

                if (EncodedPassword.IsLoaded && oldValue != value)
                    IsPasswordMode = value;

                EncodeBoolean(value, 20000, 29999, () => EncodedPassword.CheckSum2, (intValue) => EncodedPassword.CheckSum2 = intValue);
            }
        }

        private uint CalculatePasswordCheckSum(string userKod, string userName, string password)
        {
            // The name is trimmed and the password padded to 20 characters, so trailing spaces in
            // a short password don't change the result; a null password counts as empty.
            var crc = GetCrc16Ascii($"{userKod}{userName?.Trim()}{password?.PadRight(20)}");
            // Scaling by 3 and adding 3 keeps a 16-bit CRC within int range, at most 196608.
            return crc * 3 + 3;
        }

        private int CalculateUserInfoCheckSum(EncodedPassword encodedPassword)
        {
            // Joins trimmed code and name with the decimal text of CheckSum1, CheckSum2 and
            // CheckSum4, so a change to any of them changes the result.
            return ((int)GetCrc16Ascii($"{encodedPassword.UserCode?.Trim()}{encodedPassword.UserName?.Trim()}{encodedPassword.CheckSum1.ToString()}{encodedPassword.CheckSum2.ToString()}{encodedPassword.CheckSum4.ToString()}") * 3) + 3;
        }

        /// <summary>
        /// Returns the parity of the decimal digit sum, e.g. 24513 sums to 15 and gives 1; expects
        /// a non-negative value.
        /// </summary>
        private int CheckParity(int source)
        {
            var str = source.ToString();
            int result = 0;
            for (int i = 0; i < str.Length; i++)
            {
                result += Convert.ToInt32(str.Substring(i, 1));
            }
            result = result % 2;
            return result;
        }

        private bool TestPassword(string userKod, string userName, string password, int checkSum)
        {
            if (string.IsNullOrWhiteSpace(userKod))
                return false;
            return CalculatePasswordCheckSum(userKod, userName, password) == checkSum;
        }

        private void EncodeBoolean(bool newValue, int minValue, int maxValue, Func<int> intValueGetter, Action<int> intValueSetter)
        {
            // Nothing changes when the stored parity already encodes the wanted value.
            int num = CheckParity(intValueGetter());
            var num1 = newValue ? 1 : 0;
            if (num == num1)
                return;

            var random = new Random(((int)DateTime.Now.Ticks) & 0x0000FFFF);

            // A fresh value is drawn from the given range, e.g. to store true, a draw of 24512
            // sums to 14, even, so it moves on to 24513.
            intValueSetter(random.Next(minValue, maxValue));

            // Counts up until the parity matches; a carry can keep parity, as 20009 and 20010 both
            // sum odd, so this may take more than one step.
            while (num1 != CheckParity(intValueGetter()))
            {
                intValueSetter(intValueGetter() + 1);
            }
        }

        public static UInt32 GetCrc16Ascii(string source)
        {
            return Crc(Encoding.ASCII.GetBytes(source));
        }

        public static UInt32 Crc(byte[] bytes, UInt32 seed = 0, int lcBitLen = 16)
        {
            byte[] lcTabBit = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
            int lnPattern = lcBitLen == 32 ? 0x00008005 : 0x00001021;
            // A seed of 0 means starting from UInt32.MaxValue; empty input returns that start
            // value unchanged.
            UInt32 resultValue = ((seed == 0) ? UInt32.MaxValue : seed);
            for (int j = 0; j < bytes.Length; j++)
            {
                for (int k = 7; k >= 0; k--)
                {
                    // True when the register's bit 15 differs from the current data bit; each
                    // byte's bits are taken from most to least significant.
                    var ljFlag = (((resultValue & (UInt32)0x00008000) == 0x00008000) && ((bytes[j] & lcTabBit[k]) != lcTabBit[k]))
                                ||
                                (((resultValue & (UInt32)0x00008000) != 0x00008000) && ((bytes[j] & lcTabBit[k]) == lcTabBit[k]));
                    // Keeping only the low 15 bits before doubling holds the register within 16
                    // bits after the first data bit.
                    resultValue = (resultValue & 0x00007FFF) * 2;
                    if (ljFlag)
                        resultValue = resultValue ^ (uint)lnPattern;
                }
            }
            return resultValue;
        }
    }
}
