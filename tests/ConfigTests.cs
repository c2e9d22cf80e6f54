/*
 * Pins the output of Config's display, price, link, folder and digest helpers to fixed inputs and
 * expected strings.
 */
using Xunit;

namespace Selnotec.login.Rules.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void DisplayLabels()
        {
            // getYesOrNo maps 1 and 0 to the Chinese labels for yes and no; most label helpers
            // below follow the same 1-or-0 or true-or-false pattern.
            Assert.Equal("是", Config.getYesOrNo(1));
            Assert.Equal("否", Config.getYesOrNo(0));
            Assert.Equal("下架", Config.Product_type(1));
            Assert.Equal("上架", Config.Product_type(0));
            Assert.Equal("已发货", Config.fahuo(1));
            Assert.Equal("未发货", Config.fahuo(0));
            Assert.Equal("企业用户", Config.UserType(1));
            Assert.Equal("个人用户", Config.UserType(0));
            Assert.Equal("是", Config.IsSuit(true));
            Assert.Equal("否", Config.NeedInvoice(0));
            // IsNull puts a placeholder image path in place of an empty name and returns a
            // non-empty one unchanged.
            Assert.Equal("/Images/nonePic.gif", Config.IsNull(""));
            Assert.Equal("a.gif", Config.IsNull("a.gif"));
            Assert.Equal("否", Config.getshifu(false));
            Assert.Equal("存入", Config.getBankIO(true));
            Assert.Equal("消费", Config.getBankIO(false));
        }

        [Fact]
        public void Prices()
        {
            Assert.Equal("1,234.50", Config.getPriceFormat(1234.5));
            // getPriceFormat shows zero as an empty string, whereas getMoneyFormat shows it as
            // 0.00.
            Assert.Equal("", Config.getPriceFormat(0));
            Assert.Equal("1,234.50", Config.getPriceFormat_2(1234.5));
            Assert.Equal("1,234.50", Config.getMoneyFormat(1234.5));
            Assert.Equal("0.00", Config.getMoneyFormat(0));
            // getIntPrice rounds any fraction up: 1.2 gives 2, 2.5 gives 3, and a whole 2 stays 2.
            Assert.Equal(2, Config.getIntPrice(1.2));
            Assert.Equal(3, Config.getIntPrice(2.5));
            Assert.Equal(2, Config.getIntPrice(2));
        }

        [Fact]
        public void LinksAndUploadFolders()
        {
            // Product, suit and self-suit pages are static html paths named by id; the color page
            // is an aspx query string.
            Assert.Equal("/ProductInfo/P1.html", Config.getProductUrl("P1"));
            Assert.Equal("/Products/Self_Suit_Select.aspx?ProductID=P1&SuitCode=S2", Config.getSelfSuitColorUrl("P1", "S2"));
            Assert.Equal("/SuitInfo/S1.html", Config.getSuitUrl("S1"));
            Assert.Equal("/SelfSuitInfo/S1.html", Config.getSelfSuitUrl("S1"));
            Assert.Equal(Config.ProductImg, Config.getProductUploadFolder(Config.UpFileType_Photo));
            Assert.Equal(Config.ProductVideo, Config.getProductUploadFolder(Config.UpFileType_Video));
            // An unknown upload type gives an empty folder name.
            Assert.Equal("", Config.getProductUploadFolder(0));
            // Three photo size folders, all under nom.
            Assert.Equal(new[] { "nom/Big", "nom/Middle", "nom/Small" }, Config.getProductPhotoFolders());
        }

        [Fact]
        public void PasswordDigest()
        {
            // The digest is returned as 32 uppercase hex characters, the form Reg stores in
            // UserPwd.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Config.MD5StringEncrypt("abc"));
        }

        [Fact]
        public void PictureKind()
        {
            Assert.Equal("5", Config.Pic_check("P4001"));
            Assert.Equal("7", Config.Pic_check("P7001"));
            Assert.Equal("1.1", Config.Pic_check("P1101"));
            Assert.Equal("1.2", Config.Pic_check("P1201"));
            // A code too short to classify gives an empty string.
            Assert.Equal("", Config.Pic_check("P1"));
        }
    }
}
