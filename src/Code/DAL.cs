using System;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;

namespace SmartDeviceProject_PD.Code
{
    /// <summary>
    /// 数据访问: the stored quantity per barcode in table Part, through SFL's helpers.
    /// </summary>
    public class DAL
    {
        /// <summary>
        /// 查询库存数量
        /// </summary>
        /// <returns>返回商品数量,没有记录时返回null</returns>
        public static object DataSearch(Part part)
        {
            return SFL.ExecuteScalar("SELECT Qty FROM Part WHERE PN = @PN", new SqlCeParameter[] { new SqlCeParameter("@PN", part.PN) });
        }

        /// <summary>
        /// 增加库存数量, a new barcode gets its row
        /// </summary>
        /// <returns>返回受影响的行数,出错时返回-1</returns>
        public static int DataSave(Part part)
        {
            // Each call gets a fresh parameter array, as a parameter belongs to one command only.
            int ret = SFL.ExecuteNonQuery("UPDATE Part SET Qty = Qty + @Qty WHERE PN = @PN", new SqlCeParameter[] { new SqlCeParameter("@PN", part.PN), new SqlCeParameter("@Qty", part.Qty) });
            if (ret == 0)
            {
                ret = SFL.ExecuteNonQuery("INSERT INTO Part (PN, Qty) VALUES (@PN, @Qty)", new SqlCeParameter[] { new SqlCeParameter("@PN", part.PN), new SqlCeParameter("@Qty", part.Qty) });
            }
            return ret;
        }

        /// <summary>
        /// 判断是否为数字: digits with an optional decimal part, e.g. "3" or "2.5"; no sign, space or letter,
        /// and within float's range, so that Convert.ToSingle after it cannot throw.
        /// </summary>
        public static bool IsNumber(string text)
        {
            float value;
            return Regex.IsMatch(text, "^[0-9]+(\\.[0-9]+)?$") && float.TryParse(text, out value);
        }
    }
}
