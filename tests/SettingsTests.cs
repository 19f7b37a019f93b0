using BRALABEX.Model;
using BRALABEX.ViewModel;
using Xunit;

namespace BRALABEX.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void LastOptimizedIsReadByANewInstance()
        {
            new BRALABEXSettings().LastOptimized = "12+24+2026+10+5+9";

            Assert.Equal("12+24+2026+10+5+9", new BRALABEXSettings().LastOptimized);
        }

        [Fact]
        public void IsHideWelcomeIsReadByANewInstanceBesideLastOptimized()
        {
            new BRALABEXSettings().LastOptimized = "1+2+2026+3+4+5";
            new WelcomeVM().IsHideWelcome = true;

            Assert.True(new WelcomeVM().IsHideWelcome);
            Assert.Equal("1+2+2026+3+4+5", new BRALABEXSettings().LastOptimized);

            new WelcomeVM().IsHideWelcome = false;
            Assert.False(new WelcomeVM().IsHideWelcome);
        }

        [Theory]
        [InlineData("OptimizeBtnTitle")]
        [InlineData("OptimizeBtnTitle2")]
        [InlineData("PTU_Title")]
        [InlineData("Welcome_bullet1")]
        [InlineData("Welcome_bullet2")]
        [InlineData("ChkSystemFileCheck")]
        [InlineData("ChkRecycleBin")]
        [InlineData("ChkClearWebBrowser")]
        [InlineData("Completed")]
        public void EveryKeyOfTheMainWindowHasAText(string key)
        {
            Assert.NotEqual("", new BRALABEXSettings().getResourceTranslation(key));
        }
    }
}
