using System;
using System.IO;
using MimeTra;
using Xunit;

namespace VPNManagementTool.Tests
{
    public class MimeTraTests
    {
        [Fact]
        public void ProgressFormRunsTheMethodAndCloses()
        {
            bool ran = false;
            using (var form = new ProgressForm(ProgressForm.Fadein.RightNow))
            {
                form.ShowWaitForm(null, "work", () => { form.ChangeProgress(0.5, "half"); ran = true; });
            }
            Assert.True(ran);
        }
    }
}
