/*
 * Turns a template into its final text by replacing tags with the current date, the time, the UTC
 * offset and user names. The moment used is captured once, when the object is built, so every tag
 * in one instance reflects the same time. FormatedDate reads the date layout from the XML config
 * on each call. The user-name tags are filled only when the registry reports a domain; otherwise
 * they are removed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.DirectoryServices;

namespace DateTimeStampAddIn
{
    class FormatTemplateText
    {
        #region Fields

        /// <summary>
        /// These tag strings must match the ones the setup form's context menu inserts.
        /// </summary>
        private string m_sDateTag = "<DateStamp>";
        private string m_sTimeTag = "<TimeStamp>";
        private string m_sGMT = "<TZ>";
        private string m_sUserNameTag = "<UserName>";
        private string m_sFullNameTag = "<FullName>";
        private string m_sDisplayNameTag = "<DisplayName>";
        /// <summary>
        /// Set when the instance is constructed, so later calls on the same object reuse this time
        /// rather than reading the clock again.
        /// </summary>
        private DateTime dateTime = DateTime.Now;

        #endregion

        #region Public methods

        private string m_sUserName = "";
        private string m_sFullName = "";
        private string m_sDisplayName = "";


        public string GetProperty(SearchResult searchResult, string PropertyName)
        {
            // Returns the first value of the property, or an empty string when the result has no
            // such property.
            if (searchResult.Properties.Contains(PropertyName))
            {
                return searchResult.Properties[PropertyName][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public bool InDomain()
        {
            string domainName = "";
            try
            {
                // Any exception, such as a missing key or a missing Domain value, leaves
                // domainName empty, and the method then returns false. An empty Domain value also
                // gives false.
                domainName = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\Tcpip\Parameters").GetValue("Domain").ToString();
            }
            catch { }
            return domainName != "";
        }
        public string GetTemplateTextWithoutTags(string sTemplateText)
        {
            try
            {
                XMLWorker xw = new XMLWorker();
                DomainWorker dw = new DomainWorker();
                // The names are read whether or not the machine is in a domain, but they are used
                // only when InDomain returns true.
                dw.ADGetData();
                m_sUserName = dw.UserName;
                m_sFullName = dw.FullName;
                m_sDisplayName = dw.DisplayName;

                // Each Replace reassigns sTemplateText, so if a later step throws, the catch shows
                // a message and the text is returned with the tags replaced up to that point.
                sTemplateText = sTemplateText.Replace(m_sDateTag, FormatedDate());
                sTemplateText = sTemplateText.Replace(m_sTimeTag, FormatedTime());
                sTemplateText = sTemplateText.Replace(m_sGMT, GetGMT());

                bool isDomain = InDomain();

                sTemplateText = sTemplateText.Replace(m_sUserNameTag, isDomain ? m_sUserName : "");
                sTemplateText = sTemplateText.Replace(m_sFullNameTag, isDomain ? m_sFullName : "");
                sTemplateText = sTemplateText.Replace(m_sDisplayNameTag, isDomain ? m_sDisplayName : "");
            }
            catch
            {
                MessageBox.Show("Can't replace tags", "Date Time Stamp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return sTemplateText;
        }

        public string FormatedDate()
        {
            string sYear, sMonth, sDay, sDateFormat;
            string sFormatedDate = "";
            try
            {
                sDay = dateTime.Day.ToString();
                // The day is padded to two digits, for example 5 becomes "05". The month is padded
                // only when MM is used as a number.
                sDay = sDay.Length < 2 ? "0" + sDay : sDay;
                sMonth = dateTime.Month.ToString();
                sYear = dateTime.Year.ToString();

                XMLWorker xw = new XMLWorker();
                XMLWorker.DateStampConfig dsc = new XMLWorker.DateStampConfig();
                dsc = xw.LoadXMLConfig();
                sDateFormat = dsc.sDateFormat;
                // The stored format is uppercased so lowercase and uppercase layouts match the
                // same placeholders.
                sFormatedDate = sDateFormat.ToUpper();

                sFormatedDate = sFormatedDate.Replace("DD", sDay);

                // The longest month pattern is checked first, because "MMMM" contains "MM".
                // Checking MM first would turn "MMMM" into "0303" for month 3. With day 5 and
                // month 3, "DD.MM.YYYY" becomes "05.03." followed by the year.
                if (sFormatedDate.Contains("MMMM"))
                    sFormatedDate = sFormatedDate.Replace("MMMM", GetMonthName(int.Parse(sMonth), false));
                else
                    if (sFormatedDate.Contains("MMM"))
                        sFormatedDate = sFormatedDate.Replace("MMM", GetMonthName(int.Parse(sMonth), true));
                    else
                        if (sFormatedDate.Contains("MM"))
                            sFormatedDate = sFormatedDate.Replace("MM", sMonth.Length < 2 ? "0" + sMonth : sMonth);

                sFormatedDate = sFormatedDate.Replace("YYYY", sYear);
            }
            catch
            {
                MessageBox.Show("Unable to set the correct date format", "Date Time Stamp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return sFormatedDate;
        }

        public string GetMonthName(int monthNum, bool abbreviate)
        {
            if (monthNum < 1 || monthNum > 12)
                throw new ArgumentOutOfRangeException("monthNum");
            // Year 1 and day 1 serve only to build a valid date. The name comes from the current
            // culture's month names.
            DateTime dateTime = new DateTime(1, monthNum, 1);
            if (abbreviate)
                return dateTime.ToString("MMM");
            return dateTime.ToString("MMMM");
        }
        private string GetGMT()
        {
            TimeZone zn = TimeZone.CurrentTimeZone;
            // The offset for today already includes daylight saving time. For example, an offset
            // of −8 hours gives "-08:00 GMT" and +3 hours gives "+03:00 GMT".
            TimeSpan offset = zn.GetUtcOffset(DateTime.Today);
            // The offset already includes daylight saving time.
            int hourDaylightDifference = offset.Hours;
            bool isPositive = hourDaylightDifference > 0;
            string sDifferenceFromGTM = Math.Abs(hourDaylightDifference).ToString();
            sDifferenceFromGTM = sDifferenceFromGTM.Length < 2 ? "0" + sDifferenceFromGTM : sDifferenceFromGTM;
            sDifferenceFromGTM = isPositive ? "+" + sDifferenceFromGTM : "-" + sDifferenceFromGTM;
            sDifferenceFromGTM += ":00 GMT";
            return sDifferenceFromGTM;
        }
        public string FormatedTime()
        {
            try
            {
            }
            catch
            {
                MessageBox.Show("Unable to set the correct time format", "Date Time Stamp", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The time is formatted with the current culture's short time pattern, using the
            // moment captured when the object was built.
            return dateTime.ToShortTimeString();
        }

        #endregion
    }
}
