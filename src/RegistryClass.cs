/*
 * Keeps trial and license state as string values under one per-user registry key.
 * Check_SerialNumber creates a seven-digit serial on its first call. Check_ExpirationDate records
 * the first-run date and compares it with today. Check_LicenseKey accepts either a fixed key or a
 * seven-character key matched against the stored serial, and stores whichever it accepts so later
 * expiry checks pass at once. Every read and write goes through Reg_Get and Reg_Put, which swallow
 * exceptions, so registry failures show up only as null reads.
 */
using System;
using Microsoft.Win32;

namespace FileRALVEREL
{
    class RegistryClass
    {
        private string ContKey = "CONT_KEY_PLACEHOLDER";
        private string rKeyName = @"SOFTWARE\RALVEREL\FileRALVEREL";

        private string cSerialNumber = "SerialNumber";
        private string cExpirationDate = "ExpirationDate";
        private string cLicenseKey = "LicenseKey";
        private string LKey = "LICENSE_KEY_PLACEHOLDER";
        /// <summary>
        /// Trial length in days; the expiry check passes for up to this many whole days after the
        /// recorded date.
        /// </summary>
        private int siyoukikan = 30;

        /// <summary>
        /// パスワードキーを引き渡す
        /// </summary>
        /// <returns></returns>
        public string Get_contKey()
        {
            return this.ContKey;
        }

        /// <summary>
        /// シリアルナンバー管理
        /// </summary>
        /// <returns></returns>
        public string Check_SerialNumber()
        {
            string wk;

            wk = this.Reg_Get(cSerialNumber);

            if (wk == null)
            {
                // The remainder modulo 10000 is 0 to 9999, padded to seven digits, so 1234 gives
                // "0001234" and the first three characters are always zero.
                wk = Math.Abs(DateTime.Now.ToBinary() % 10000L).ToString("0000000");
                this.Reg_Put(cSerialNumber, wk);
            }

            return wk;
        }

        /// <summary>
        /// 試用期間のチェック
        /// </summary>
        /// <returns></returns>
        public bool Check_ExpirationDate()
        {
            string wk;
            DateTime dt,limit;
            TimeSpan ts;

            // Any stored license value, whatever its text, ends the trial check.
            if (Reg_Get(cLicenseKey) != null)
            {
                return true;
            }

            wk = Reg_Get(cExpirationDate);
            // The first check records today, so the trial counts from the first run.
            if (wk == null)
            {
                dt = DateTime.Now;
                wk = dt.ToString("yyyyMMdd");
                Reg_Put(cExpirationDate, wk);
            }

            dt = DateTime.Now;
            // Parses the yyyyMMdd text back into a date at midnight.
            limit = new DateTime(Convert.ToInt16(wk.Substring(0, 4)),
                           Convert.ToInt16(wk.Substring(4, 2)), Convert.ToInt16(wk.Substring(6, 2)));
            ts = dt.Subtract(limit);

            // Days counts whole elapsed days, so 30 days after the recorded date still passes and
            // 31 fails.
            if (ts.Days > siyoukikan)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 期限のリセット
        /// </summary>
        /// <returns></returns>
        public bool Reset_ExpirationDate()
        {
            DateTime dt;
            string wk;
            bool rtn = true;

            dt = DateTime.Now;
            wk = dt.ToString("yyyyMMdd");
            // Overwrites the recorded date with today, restarting the full trial window.
            Reg_Put(cExpirationDate, wk);
            
            return rtn;
        }

        /// <summary>
        /// ライセンスキーの取得
        /// </summary>
        /// <returns></returns>
        public string Get_LicenseKey()
        {
            string wk;

            // Null when no key is stored or the registry read fails.
            wk = Reg_Get(cLicenseKey);
            if (wk == null)
            {
                wk = null;
            }

            return wk;
        }

        /// <summary>
        /// ライセンスキー入力値の正当性チェック
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        public string Check_LicenseKey(string license)
        {
            string rtn = null;

            string wk;
            string sn,expd,keyx,expk;

            // The fixed key is accepted without looking at the serial.
            if (license == LKey)
            {
                rtn = license;

                Reg_Put(cLicenseKey, rtn);

                return rtn;
            }

            if (license.Length != 7)
            {
                return rtn ;
            }

            wk = Reg_Get(cSerialNumber);

            // Takes the last two digits of the seven-digit serial.
            sn = wk.Substring(5, 1);
            expd = wk.Substring(6, 1);

            // Key characters 4 and 7 must match them, so serial "0001234" accepts "abc3xy4".
            keyx = license.Substring(3, 1);
            expk = license.Substring(6, 1);


            // Only an accepted key is stored; a rejected one leaves the registry unchanged and
            // returns null.
            if (sn == keyx && expd == expk)
            {
                rtn = license;

                Reg_Put(cLicenseKey, rtn);
            }
            else
            {
                return rtn;
            }

            return rtn;
        }

        /// <summary>
        /// レジストリへの設定
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void Reg_Put(string name, string value)
        {
            try
            {
                // CreateSubKey opens or creates the key, so the first write works; any failure is
                // discarded silently.
                RegistryKey reg = Registry.CurrentUser.CreateSubKey(rKeyName);

                reg.SetValue(name, value);

                reg.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// レジストリから取得
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string Reg_Get(string name)
        {
            string rtn = null;

            try
            {
                // OpenSubKey returns null when the key is missing, so GetValue then throws and the
                // catch leaves null; a non-string value also ends as null.
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(rKeyName);

                rtn = (string)reg.GetValue(name);
                reg.Close();
            }
            catch
            {
            }

            return rtn;
        }

        /// <summary>
        /// レジストリから削除
        /// </summary>
        /// <param name="name"></param>
        public void Reg_Del(string name)
        {
            try
            {
                RegistryKey reg = Registry.CurrentUser.OpenSubKey(rKeyName, true);
                // Passing false means a missing value is not treated as an error.
                reg.DeleteValue(name, false);
                reg.Close();
            }
            catch
            {
            }
        }
    }
}
