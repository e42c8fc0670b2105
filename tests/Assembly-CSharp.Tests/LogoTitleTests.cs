using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The logo's and the title's popups, run from the start as the player runs the program. Each
    // popup shows only when the data says so: the version list (and settings) that a test writes
    // beside the program is what the program reads at its start.
    public class LogoTitleTests
    {
        private static readonly System.Version client = new System.Version(ClientLogic.NXml.Config.Version);

        // Runs body in a program of its own with the resource file as edit leaves it, then puts the
        // shipped file back.
        private static void RunWith(string resource, Func<string, string> edit, string body)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", resource);
            string shipped = File.ReadAllText(path);
            try
            {
                File.WriteAllText(path, edit(shipped));
                Isolated.Run(typeof(LogoTitleTests), body);
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        // The version list with one entry a version, each with the shipped entry's settings.
        private static void RunWithVersions(string body, params System.Version[] versions)
        {
            RunWith("Xml/BuildIn/Version.xml", text =>
            {
                Match data = Regex.Match(text, "<Data [^>]*/>");
                string list = string.Empty;
                foreach (System.Version version in versions)
                {
                    list += Regex.Replace(data.Value, "Version=\"[^\"]*\"", "Version=\"" + version + "\"");
                }
                return text.Replace(data.Value, list);
            }, body);
        }

        private static NGameObject.NControl.LogoPopup LogoPopup()
        {
            NGameObject.NObject.Logo logo = NGameObject.NObject.Static.Instance.Logo;
            return null == logo ? null : logo.LogoPopup.Control;
        }

        // Taps the button and returns what the program printed meanwhile.
        private static string Printed(string tap)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Play.Tap(tap);
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        // A list without this client's version: the version fail popup; its exit starts the logo
        // again, which fails again.
        [Fact]
        public void AVersionListWithoutThisVersionFails()
        {
            RunWithVersions(nameof(VersionFails), new System.Version(client.Major, client.Minor, client.Build + 1));
        }

        private static void VersionFails()
        {
            Play.Start(false);
            Play.Until(() => null != LogoPopup() && LogoPopup().VersionFailPopup.activeInHierarchy, "the version fail popup");
            NGameObject.NObject.Logo first = NGameObject.NObject.Static.Instance.Logo;

            Play.Tap("LogoPopup(Clone)/VersionFailExitButton");

            Play.Until(() => first != NGameObject.NObject.Static.Instance.Logo && LogoPopup().VersionFailPopup.activeInHierarchy, "the logo again");
            Assert.Null(NGameObject.NObject.Static.Instance.Title);
        }

        // A newer minor version listed: the forced update, whose confirm opens the store page and
        // quits.
        [Fact]
        public void ANewerMinorVersionForcesTheUpdate()
        {
            RunWithVersions(nameof(ForcedUpdate), client, new System.Version(client.Major, client.Minor + 1, 0));
        }

        private static void ForcedUpdate()
        {
            Play.Start(false);
            Play.Until(() => null != LogoPopup() && LogoPopup().ForceDownloadPopup.activeInHierarchy, "the forced update popup");
            Assert.False(LogoPopup().OptionDownloadPopup.activeInHierarchy);

            Assert.Contains("Application.OpenURL: " + ClientLogic.NXml.Version.DefaultAppURL, Printed("LogoPopup(Clone)/ForceDownloadConfirmButton"));
            Assert.True(FrameLoop.QuitRequested);
        }

        // A newer build listed: the optional update, whose yes opens the store page and quits.
        [Fact]
        public void ANewerBuildOffersTheUpdate()
        {
            RunWithVersions(nameof(OptionalUpdate), client, new System.Version(client.Major, client.Minor, client.Build + 1));
        }

        private static void OptionalUpdate()
        {
            Play.Start(false);
            Play.Until(() => null != LogoPopup() && LogoPopup().OptionDownloadPopup.activeInHierarchy, "the optional update popup");
            Assert.False(LogoPopup().ForceDownloadPopup.activeInHierarchy);

            Assert.Contains("Application.OpenURL: " + ClientLogic.NXml.Version.DefaultAppURL, Printed("LogoPopup(Clone)/OptionDownloadYesButton"));
            Assert.True(FrameLoop.QuitRequested);
        }

        // The optional update skipped: the popup closes and the logo goes on to the title.
        [Fact]
        public void TheOptionalUpdateMayBeSkipped()
        {
            RunWithVersions(nameof(SkipUpdate), client, new System.Version(client.Major, client.Minor, client.Build + 1));
        }

        private static void SkipUpdate()
        {
            Play.Start(false);
            Play.Until(() => null != LogoPopup() && LogoPopup().OptionDownloadPopup.activeInHierarchy, "the optional update popup");

            Play.Tap("LogoPopup(Clone)/OptionDownloadNoButton");

            Assert.False(LogoPopup().IsEnabled());
            Play.Until(() => null != NGameObject.NObject.Static.Instance.Title, "the title");
            Assert.False(FrameLoop.QuitRequested);
        }

        // The shipped list holds this version as its newest: the logo shows no popup on its way
        // to the title.
        [Fact]
        public void TheShippedVersionListShowsNoLogoPopup()
        {
            Isolated.Run(typeof(LogoTitleTests), nameof(NoLogoPopup));
        }

        private static void NoLogoPopup()
        {
            bool shown = false;
            Play.Start(false);
            Play.Until(() =>
            {
                shown |= null != LogoPopup() && LogoPopup().IsEnabled();
                return null != NGameObject.NObject.Static.Instance.Title;
            }, "the title");
            Assert.False(shown);
        }

        // With the resource patch in use, the title fetches the patch list from the server
        // stand-in's web folder, asks on the network warning before downloading, and once OK is
        // tapped downloads the bundles and tables onto the device and goes on to the server join.
        [Fact]
        public void TheResourcePatchDownloadsOnTheNetworkWarningsOk()
        {
            RunWith("Xml/BuildIn/Config.xml", text => text.Replace("<ResourcePatchUse Value=\"false\"/>", "<ResourcePatchUse Value=\"true\"/>"), nameof(PatchDownload));
        }

        private static void PatchDownload()
        {
            // A device that has downloaded nothing yet.
            string device = Path.Combine(Path.GetTempPath(), "patch-" + Guid.NewGuid().ToString("N")) + "/";
            NBase.NObject.Package._rootPath = device;
            try
            {
                Play.Start(true);
                Play.Until(() => null != NGameObject.NObject.Static.Instance.Title && NGameObject.NObject.Static.Instance.Title.WifiWarningPopup.Control.IsEnabled(), "the network warning");
                Assert.False(File.Exists(device + "info.table_version.ifo"));

                Play.Tap("WifiWarningPopup(Clone)/OkButton");

                Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
                Assert.True(File.Exists(device + "info.table_version.ifo"));
                Assert.True(File.Exists(device + "info.table.unity3d"));
                Assert.False(NGameObject.NObject.Static.Instance.Title.WifiWarningPopup.Control.IsEnabled());
            }
            finally
            {
                Play.Stop();
                if (Directory.Exists(device))
                {
                    Directory.Delete(device, true);
                }
            }
        }

        // With a second nation in the settings, the server join's nation list offers it; the
        // change popup's cancel closes it, its confirm keeps the nation and quits for the next start.
        [Fact]
        public void TheNationChangePopupKeepsTheChosenNation()
        {
            RunWith("Xml/BuildIn/Config.xml", text => Regex.Replace(text, "(\\s*)(<ServerURL [^>]*URL=\"([^\"]*)\"/>)", "$1$2$1<ServerURL Nation=\"Other\" URL=\"$3\"/>"), nameof(NationChange));
        }

        private static void TapNation(string nation)
        {
            NGameObject.NControl.ServerJoin2 serverJoin = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
            Play.Tap("ServerJoin(Clone)/NationEditButton");
            foreach (UIBase.NComponent.NList.ListItem row in serverJoin.NationList.ListItem)
            {
                NGameObject.NControl.NServerJoin2.NationListItem item = (NGameObject.NControl.NServerJoin2.NationListItem)row.Item;
                if (item.NationText.Label.text == nation)
                {
                    Input.Tap(item.Button.gameObject);
                    Play.Wait(2);
                    return;
                }
            }
            Assert.Fail("no nation " + nation + " in the list");
        }

        private static void NationChange()
        {
            Play.Start(false);
            Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
            NGameObject.NControl.ChangeNationPopup popup = NGameObject.NObject.Static.Instance.Title.ChangeNationPopup.Control;
            Assert.False(popup.IsEnabled());

            TapNation("Other");
            Assert.True(popup.IsEnabled());
            Play.Tap("ChangeNationPopup(Clone)/CancelButton");
            Assert.False(popup.IsEnabled());
            Assert.NotEqual("Other", PlayerPrefs.GetString("Nation"));

            TapNation("Other");
            Play.Tap("ChangeNationPopup(Clone)/ConfirmButton");
            Assert.Equal("Other", PlayerPrefs.GetString("Nation"));
            Assert.True(FrameLoop.QuitRequested);
        }
    }
}
