/*
 * Holds site-wide settings and small display helpers. Static fields and constants cover upload
 * folders, mail, payment endpoints, image sizes and the new-order state. The converters turn
 * stored flags, prices and IDs into display text, URLs or folder paths. The photo-folder methods
 * all go through getProductUploadFolder, which reads the mutable ProductImg and ProductVideo
 * fields at call time, so reassigning those fields redirects every derived path. MD5StringEncrypt
 * is the password hash that the login and registration code both use, so any change to it must
 * keep stored hashes comparable.
 */
using System;
using System.Web;

/// <summary>
/// 全局设定 的摘要说明
/// </summary>
/// 
namespace Selnotec.login.Rules
{
    /// <summary>
    /// Every member is static, so the class is used without an instance. The static string fields
    /// can be reassigned while the application runs, and every request shares them. The const
    /// fields are copied into each calling assembly when it is compiled, so a new const value
    /// reaches callers only after they are rebuilt.
    /// </summary>
    public class Config
    {

        /// <summary>
        /// 动态更新
        /// </summary>
        public static string ProductVideo = "nom";

        /// <summary>
        /// 静态图片
        /// </summary>
        public static string ProductImg = "nom";

        /// <summary>
        /// 颜色
        /// </summary>
        public static string ProductColor = "nom";

        /// <summary>
        /// 其他
        /// </summary>
        public static string ElseImg = "nom";

        /// <summary>
        /// 临时文件上传
        /// </summary>
        public static string TempImg = "nom";

        /// <summary>
        /// 域名
        /// </summary>
        public const string DOMAIN_CN = "shop.example";

        /// <summary>
        /// 初始密码
        /// </summary>
        public const string INITPASSWORD = "000000";

        /// <summary>
        /// 门户域名
        /// </summary>
        public const string HOME_PAGE_CN = "http://www.shop.example";

        /// <summary>
        /// 订单新增状态
        /// </summary>
        public const int NewOrderState = 0;

        /// <summary>
        /// 发送邮件用户名
        /// </summary>
        public static string SendEmailAddress = "mail@shop.example";

        /// <summary>
        /// 发送邮件用户密码
        /// </summary>
        public static string SendEmailPassword = "YOUR_MAIL_PASSWORD";

        /// <summary>
        /// 发送邮件服务器
        /// </summary>
        public static string MailSmtpServer = "mail.shop.example";

        /// <summary>
        /// 中行支付接口
        /// </summary>
        public const string Pay_ChinaBank_No = "YOUR_CHINABANK_MERCHANT_NO";
        /// <summary>
        /// The Pay_* values are const, so each caller holds its own compiled copy. The receive URLs
        /// are absolute and carry their host separately from HOME_PAGE_CN, so a host change means
        /// editing each of them.
        /// </summary>
        public const string Pay_ChinaBank_Key = "YOUR_CHINABANK_KEY";
        public const string Pay_ChinaBank_Receive_Url = "http://www.shop.example/Shopping/Shopping_Pay_ChinaBank_Receive.aspx";

        /// <summary>
        /// IPS支付接口
        /// </summary>
        public const string Pay_IPS_No = "YOUR_IPS_MERCHANT_NO";
        public const string Pay_IPS_Key = "YOUR_IPS_KEY";
        public const string Pay_IPS_Receive_Url = "http://www.shop.example/Shopping/Shopping_Pay_IPS_Receive.aspx";


        /// <summary>
        /// 快钱支付接口
        /// </summary>
        public const string Pay_KQ_No = "YOUR_KQ_MERCHANT_NO";
        public const string Pay_KQ_Key = "YOUR_KQ_KEY";
        public const string Pay_KQ_Receive_Url = "http://www.shop.example/Shopping/Shopping_Pay_KQ_Receive.aspx";
        public const string Pay_KQ_AotoReceive_Url = "http://www.shop.example/Shopping/Shopping_Pay_KQ_AutoReceive.aspx";

        /// <summary>
        /// 上传视频
        /// </summary>
        public const int UpFileType_Video = 2;
        /// <summary>
        /// 上传图片
        /// </summary>
        public const int UpFileType_Photo = 1;

        /// <summary>
        /// 商城与公司LOGO
        /// </summary>
        public const string CopyLogo = "/Images/ImagesBase/logo_180.gif";


        /// <summary>
        /// 产品图片尺寸——小形
        /// </summary>
        public const int Product_Photo_Small_Height = 139;

        /// <summary>
        /// Small product photos are 176 wide by 139 high (landscape), while the middle size below
        /// is 280 wide by 420 high (portrait).
        /// </summary>
        public const int Product_Photo_Small_Width = 176;

        /// <summary>
        /// 产品图片尺寸——中形
        /// </summary>
        public const int Product_Photo_Middle_Height = 420;

        public const int Product_Photo_Middle_Width = 280;

        /// <summary>
        /// 转换函数开始
        /// </summary>
        #region
        public static string getYesOrNo(int Value)
        {
            string sReturn = "";
            // Only exactly 1 maps to "是" (yes); 0, 2, negative values and every other integer map
            // to "否" (no). Product_type, fahuo, UserType and NeedInvoice below use the same
            // one-or-anything-else rule.
            if (Value == 1)
            {
                sReturn = "是";
            }
            else
            {
                sReturn = "否";
            }
            return sReturn;
        }

        public static string Product_type(int Value)
        {
            string sReturn = "";
            // Here 1 yields "下架" (off the shelf), and any other value, including 0, yields "上架"
            // (on the shelf).
            if (Value == 1)
            {
                sReturn = "下架";
            }
            else
            {
                sReturn = "上架";
            }
            return sReturn;
        }

        public static string fahuo(int Value)
        {
            string sReturn = "";
            if (Value == 1)
            {
                sReturn = "已发货";
            }
            else
            {
                sReturn = "未发货";
            }
            return sReturn;
        }


        public static string UserType(int Value)
        {
            string sReturn = "";
            // 1 gives enterprise user; every other value, 0 included, gives individual user.
            if (Value == 1)
            {
                sReturn = "企业用户";
            }
            else
            {
                sReturn = "个人用户";
            }
            return sReturn;
        }
        public static string IsSuit(bool Value)
        {
            string sReturn = "";
            if (Value)
            {
                sReturn = "是";
            }
            else
            {
                sReturn = "否";
            }
            return sReturn;
        }
        public static string NeedInvoice(byte Value)
        {
            string sReturn = "";
            if (Value == 1)
            {
                sReturn = "是";
            }
            else
            {
                sReturn = "否";
            }
            return sReturn;
        }

        public static string IsNull(string Value)
        {
            string sReturn = "";
            // A null or empty path is replaced by the placeholder picture, so the result is never
            // an empty string.
            if (!string.IsNullOrEmpty(Value))
            {
                sReturn = Value;
            }
            else
            {
                sReturn = "/Images/nonePic.gif";
            }
            return sReturn;
        }

        public static string getshifu(bool Value)
        {
            string sReturn = "";
            if (Value)
            {
                sReturn = "是";
            }
            else
            {
                sReturn = "否";
            }
            return sReturn;
        }

        /// <summary>
        /// 银行交易记录——交易类型转换
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static string getBankIO(bool Value)
        {
            string sReturn = "";
            // true reads as a deposit ("存入"), false as spending ("消费").
            if (Value)
            {
                sReturn = "存入";
            }
            else
            {
                sReturn = "消费";
            }
            return sReturn;
        }

        /// <summary>
        /// 取商品地址
        /// </summary>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        public static string getProductUrl(string ProductID)
        {
            // The ID is concatenated without URL encoding; a null ProductID becomes an empty
            // segment, giving "/ProductInfo/.html".
            string sReturn = "/ProductInfo/" + ProductID + ".html";
            return sReturn;
        }

        public static string getSelfSuitColorUrl(string ProductID, string SuitCode)
        {
            // Both values are inserted into the query string exactly as given, without encoding.
            string sReturn = "/Products/Self_Suit_Select.aspx?ProductID=" + ProductID + "&SuitCode=" + SuitCode;
            return sReturn;
        }

        public static string getSuitUrl(string SuitID)
        {
            string sReturn = "/SuitInfo/" + SuitID + ".html";
            return sReturn;
        }

        public static string getSelfSuitUrl(string SuitID)
        {
            string sReturn = "/SelfSuitInfo/" + SuitID + ".html";
            return sReturn;
        }

        /// <summary>
        /// 获取真实的上传文件路径
        /// </summary>
        /// <param name="FileType"></param>
        /// <returns></returns>
        public static string getProductUploadFolder(int FileType)
        {
            string sReturn = "";
            // Only UpFileType_Photo (1) and UpFileType_Video (2) are recognised; any other
            // FileType returns an empty string. The fields are read on each call, so a runtime
            // reassignment is picked up.
            if (FileType == UpFileType_Photo)
            {
                sReturn = ProductImg;
            }
            else if (FileType == UpFileType_Video)
            {
                sReturn = ProductVideo;
            }
            return sReturn;
        }


        /// <summary>
        /// 获取产品图片保存的三个相对地址
        /// </summary>
        /// <returns></returns>
        public static string[] getProductPhotoFolders()
        {
            // The array order is fixed at index 0 Big, 1 Middle, 2 Small, each being ProductImg
            // plus a subfolder. With ProductImg "x" the result is {"x/Big", "x/Middle",
            // "x/Small"}.
            string[] tmp = new string[3];
            tmp[0] = getProductPhotoFolder_Big();
            tmp[1] = getProductPhotoFolder_Middle();
            tmp[2] = getProductPhotoFolder_Small();
            return tmp;
        }

        /// <summary>
        /// 图片保存地址转换——小图
        /// </summary>
        /// <returns></returns>
        public static string getProductPhotoFolder_Small()
        {
            return getProductUploadFolder(UpFileType_Photo) + "/Small";
        }

        /// <summary>
        /// 图片保存地址转换——中图
        /// </summary>
        /// <returns></returns>
        public static string getProductPhotoFolder_Middle()
        {
            return getProductUploadFolder(UpFileType_Photo) + "/Middle";
        }

        /// <summary>
        /// 图片保存地址转换——大图
        /// </summary>
        /// <returns></returns>
        public static string getProductPhotoFolder_Big()
        {
            return getProductUploadFolder(UpFileType_Photo) + "/Big";
        }

        /// <summary>
        /// 转换为货币格式
        /// </summary>
        /// <param name="Price"></param>
        /// <returns></returns>
        public static string getPriceFormat(double Price)
        {
            string sReturn = "";
            // Zero and negative prices return an empty string rather than a formatted amount.
            if (Price > 0)
            {
                // A newly constructed CultureInfo is writable, which is why its NumberFormat can
                // be edited here. The empty CurrencySymbol with pattern 0 leaves just the number,
                // so 1234.5 becomes "1,234.50".
                System.Globalization.CultureInfo formatProvider = new System.Globalization.CultureInfo("zh-CN");
                formatProvider.NumberFormat.CurrencyDecimalDigits = 2;
                formatProvider.NumberFormat.CurrencyDecimalSeparator = ".";
                formatProvider.NumberFormat.CurrencyGroupSeparator = ",";
                formatProvider.NumberFormat.CurrencyPositivePattern = 0;
                formatProvider.NumberFormat.CurrencySymbol = "";
                sReturn = Price.ToString("c", formatProvider);
            }
            return sReturn;
        }
        /// <summary>
        /// 货币转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int getIntPrice(double value)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, and the next step
            // adds 1 whenever that fell below the input, so the net effect is a ceiling. For
            // example 2.3 gives 2 then 3, 2.5 gives 2 then 3, 2.7 gives 3 and stays 3, and -2.7
            // gives -3 then -2. NaN or values outside the int range throw OverflowException.
            int sreturn = Convert.ToInt32(value);
            if (sreturn < value)
            {
                sreturn += 1;
            }
            return sreturn;
        }

        /// <summary>
        /// 转换为货币格式，非正数返回0.00
        /// </summary>
        /// <param name="Price"></param>
        /// <returns></returns>
        public static string getMoneyFormat(double Price)
        {
            string sReturn = "";
            // The formatting matches getPriceFormat, but non-positive amounts produce "0.00"
            // instead of an empty string, so there is always a number to display.
            if (Price > 0)
            {
                System.Globalization.CultureInfo formatProvider = new System.Globalization.CultureInfo("zh-CN");
                formatProvider.NumberFormat.CurrencyDecimalDigits = 2;
                formatProvider.NumberFormat.CurrencyDecimalSeparator = ".";
                formatProvider.NumberFormat.CurrencyGroupSeparator = ",";
                formatProvider.NumberFormat.CurrencyPositivePattern = 0;
                formatProvider.NumberFormat.CurrencySymbol = "";
                sReturn = Price.ToString("c", formatProvider);
            }
            else
            {
                sReturn = "0.00";
            }
            return sReturn;
        }

        /// <summary>
        /// 转换为货币格式
        /// </summary>
        /// <param name="Price"></param>
        /// <returns></returns>
        public static string getPriceFormat_2(double Price)
        {
            string sReturn = "";
            if (Price > 0)
            {
                // Unlike getPriceFormat, the group separator is not set, so the zh-CN culture's
                // own separator is used. Values at or below zero still return an empty string.
                System.Globalization.CultureInfo formatProvider = new System.Globalization.CultureInfo("zh-CN");
                formatProvider.NumberFormat.CurrencyDecimalDigits = 2;
                formatProvider.NumberFormat.CurrencyDecimalSeparator = ".";
                formatProvider.NumberFormat.CurrencyPositivePattern = 0;
                formatProvider.NumberFormat.CurrencySymbol = "";
                sReturn = Price.ToString("c", formatProvider);
            }
            return sReturn;
        }
        #endregion
        /// <summary>
        /// 字符串摘要
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string MD5StringEncrypt(string data)
        {
            byte[] dt;
            // On .NET Framework, which System.Web implies, Encoding.Default is the machine's ANSI
            // code page. For non-ASCII input the hash therefore depends on server settings, and
            // stored hashes stay comparable only if every server uses the same code page. A null
            // input throws before any hashing.
            dt = System.Text.Encoding.Default.GetBytes(data);
            dt = Selnotec.PMethod.SafeEncrypt.MD5.MD5Encrypt(dt);
            // BitConverter.ToString writes each byte as two hex digits joined by dashes; removing
            // the dashes leaves a plain hex string twice as long as the byte array.
            data = BitConverter.ToString(dt);
            data = data.Replace("-", "").ToUpper();
            return data;
        }

        /// <summary>
        /// 获取客户端IP
        /// </summary>
        /// <returns></returns>
        public static string GetUserIP()
        {
            // This relies on HttpContext.Current, so it only works inside a request; a call
            // outside one throws NullReferenceException.
            return HttpContext.Current.Request.UserHostAddress;
        }

        public static string Pic_check(string ProductID)
        {
            string s = "";
            // The second character (index 1) selects the result. An ID shorter than two characters
            // throws ArgumentOutOfRangeException here, outside the try block, and a null ID throws
            // NullReferenceException. Both "4" and "5" map to "5".
            if (ProductID.Substring(1, 1) == "5" || ProductID.Substring(1, 1) == "4")
            {
                s = "5";

            }
            if (ProductID.Substring(1, 1) == "2")
            {
                s = "2";
            }
            if (ProductID.Substring(1, 1) == "6")
            {
                s = "6";
            }
            if (ProductID.Substring(1, 1) == "3")
            {
                s = "3";
            }
            if (ProductID.Substring(1, 1) == "7")
            {
                s = "7";
            }
            if (ProductID.Substring(1, 1) == "8")
            {
                s = "8";
            }
            if (ProductID.Substring(1, 1) == "9")
            {
                s = "9";
            }
            if (ProductID.Substring(1, 1) == "1")
            {
                try
                {
                    // When the second character is "1", the third character refines it: "1" gives
                    // "1.1" and "2" gives "1.2". Any other third character leaves the result
                    // empty, and so does a missing one, whose exception the catch absorbs. For
                    // example "A12" returns "1.2" and "A1" returns "".
                    if (ProductID.Substring(2, 1) == "1")
                    {
                        s = "1.1";
                    }
                    else if (ProductID.Substring(2, 1) == "2")
                    {
                        s = "1.2";
                    }
                }
                catch
                { }
            }
            // Every test compares the same character, so at most one branch sets s; a second
            // character outside 1 to 9, such as "0" or a letter, returns "".
            return s;
        }

    }
}
