using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// Group Information class.
    /// </summary>
    public class clsGroupInfo
    {
        /// <summary>
        /// Group no mini length
        /// </summary>
        public static readonly int GROUP_NO_MIN_LENGTH = 9;

        /// <summary>
        /// Parent group number. If there is no parent, set to empty string.
        /// </summary>
        public string ParentGroupNo { get; set; }

        /// <summary>
        /// Group number 
        /// </summary>
        public string GroupNo { get; set; }

        /// <summary>
        /// Return value can only be "true" starts. 
        /// If there is no child group, there is no element.
        /// True, if there is a child group. 
        /// False, if there is no child group.
        /// </summary>
        public string IsChildGroup { get; set; }

        /// <summary>
        /// Group name
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Sub-domain ID
        /// For administrative users
        /// </summary>
        public string SubDomainId { get; set; }

        /// <summary>
        /// List of VPN Terminal Information class.
        /// If it is not the return value, it will not have the element itself.
        /// </summary>
        [XmlArrayItem("VpnTermInfo")]
        public List<clsVpnTermInfo> VpnTermInfoList { get; set; }

        /// <summary>
        /// Constructor.
        /// Group Information class.
        /// </summary>
        public clsGroupInfo()
        {

        }

        /// <summary>
        /// Constructor.
        /// Group Information class.
        /// </summary>
        /// <param name="groupInfo">Group Information class.</param>
        public clsGroupInfo(clsGroupInfo groupInfo)
        {
            if (groupInfo != null)
            {
                GroupNo = groupInfo.GroupNo;
                IsChildGroup = groupInfo.IsChildGroup;
                ParentGroupNo = groupInfo.ParentGroupNo;
                GroupName = groupInfo.GroupName;
                SubDomainId = groupInfo.SubDomainId;
                VpnTermInfoList = groupInfo.VpnTermInfoList;
            }
        }

        /// <summary>
        /// Extract the date portion (number of digits from before extracting 9) and the sequential portion
        /// @n Delimiting the number of digits from before extracting 9 (date portion),
        /// @n If you extract the number of digits that does not apply, enter the GroupNo to the sequential portion.
        /// </summary>
        /// <param name="dtPart">Date portion</param>
        /// <param name="seq">Sequential portion</param>
        /// <returns>Successful [true], fails [false]</returns>
        public bool extractGroupNo(out long dtPart, out long seq)
        {
            bool retVal = false;

            // Both outputs are zeroed first, so a short or failed GroupNo reports a date part of
            // 0.
            dtPart = 0;
            seq = 0;
            if (GroupNo != null)
            {
                // From GROUP_NO_MIN_LENGTH (9) characters up, the first 8 characters are the date
                // part and the rest, at least one character, is the sequence. "123456789" gives
                // 12345678 and 9, and "12345678012" gives 12345678 and 12.
                if (GroupNo.Length >= GROUP_NO_MIN_LENGTH)
                {
                    string dtStr = GroupNo.Substring(0, GROUP_NO_MIN_LENGTH - 1);
                    string seqStr = GroupNo.Substring(GROUP_NO_MIN_LENGTH - 1);

                    // long.Parse uses the current culture and allows surrounding spaces and a
                    // sign. Any format or overflow error returns false. If only the sequence
                    // fails, dtPart keeps the parsed date part, so callers must rely on the return
                    // value.
                    try
                    {
                        dtPart = long.Parse(dtStr);
                        seq = long.Parse(seqStr);
                        retVal = true;
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Shorter values are a bare sequence with date part 0, so "42" gives 0 and 42.
                    try
                    {
                        seq = long.Parse(GroupNo);
                        retVal = true;
                    }
                    catch (Exception) { }
                }
            }

            return retVal;
        }

        /// <summary>
        /// CompareTo.
        /// Comparison Group number, Japanese order is + - sort.
        /// </summary>
        /// <param name="groupInfo">Group Information class.</param>
        /// <returns>Comparison result (1: bigger than the comparison,-1 : smaller than the comparison target,: 0 target if the comparison is the same)</returns>
        public int compareTo(clsGroupInfo groupInfo)
        {
            int retVal = 0;
            // A null target compares as equal and returns 0.
            if (groupInfo != null)
            {
                long thisDate, thisSeq, targetDate, targetSeq;
                bool thisConved = extractGroupNo(out thisDate, out thisSeq);
                bool targetConved = groupInfo.extractGroupNo(out targetDate, out targetSeq);

                if (thisConved && targetConved)
                {
                    // The date part is compared first, then the sequence, both as numbers. "9"
                    // sorts before "10", and any short value, having date part 0, sorts before a
                    // long one with a non-zero date part.
                    retVal = thisDate.CompareTo(targetDate);
                    if (retVal == 0)
                    {
                        retVal = thisSeq.CompareTo(targetSeq);
                    }
                }
                else if (thisConved)
                {
                    // A number that parses sorts after one that does not.
                    retVal = 1;
                }
                else if (targetConved)
                {
                    retVal = -1;
                }
                else if (GroupNo != null)
                {
                    if (groupInfo.GroupNo != null)
                    {
                        // When neither parses, string.CompareTo uses the current culture, so the
                        // order can change with the thread culture.
                        retVal = GroupNo.CompareTo(groupInfo.GroupNo);
                    }
                    else
                    {
                        // A non-null GroupNo sorts after a null one.
                        retVal = 1;
                    }
                }
                else if (groupInfo.GroupNo != null)
                {
                    retVal = -1;
                }
                else
                {
                    retVal = 0;
                }
            }

            return retVal;
        }
    }
}
