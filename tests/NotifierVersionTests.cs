using System;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class NotifierVersionTests
    {
        [Fact]
        public void NotifierAssemblyCarriesApplicationVersion()
        {
            // The assembly version comes from ApplicationVersion.Version. Change this expected
            // value together with that constant.
            Assert.Equal(new Version(0, 2, 5, 0), Assembly.Load("Notifier").GetName().Version);
        }
    }
}
