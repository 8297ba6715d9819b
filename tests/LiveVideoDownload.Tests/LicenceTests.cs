/*
 * Tests LiveDownloadNet's server calls against an in-process TestServer. The server answers each
 * action through a given function, and its Requests yield (action, payload) pairs. The saved token
 * file is deleted before and after each test, so the default payload is known.
 */
using LiveVideoDownload.model;
using LiveVideoDownload.model.live.dl;
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace LiveVideoDownload.Tests
{
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// This is the same path post reads, so deleting or writing it fixes what a call without
        /// payload sends.
        /// </summary>
        private readonly string tokenFile = Path.Combine(Setting.getConfig("data") + "\\local\\", "token.json");

        public LicenceTests()
        {
            // xUnit creates a new instance for each test, so this runs before every test and
            // Dispose after it.
            File.Delete(tokenFile);
        }

        public void Dispose()
        {
            File.Delete(tokenFile);
        }

        [Fact]
        public void HeartbeatRefusalRaisesExpredAfterInitServerConnectionReturns()
        {
            ManualResetEventSlim returned = new ManualResetEventSlim();
            LiveDownloadNet net = new LiveDownloadNet();
            // The server holds its answer until initServerConnection has returned, or 5 seconds
            // pass. An event seen after the return therefore shows the call really ran in the
            // background.
            using (new TestServer(action => { returned.Wait(5000); return TestServer.Refuse(action); }))
            {
                ManualResetEventSlim raised = new ManualResetEventSlim();
                string cmd = null;
                bool afterReturn = false;
                net.CommandFormLiveDownloadNet += (sender, dt) => { cmd = dt.cmd; afterReturn = returned.IsSet; raised.Set(); };

                net.initServerConnection();
                returned.Set();

                Assert.True(raised.Wait(10000));
                Assert.Equal("expred", cmd);
                Assert.True(afterReturn);
            }
        }

        [Fact]
        public void RefusalGivesNoTrialNoSessionAndNoToken()
        {
            LiveDownloadNet net = new LiveDownloadNet();
            using (new TestServer(TestServer.Refuse))
            {
                Assert.Null(net.getTrial());
                // Refusal makes loginSession return an empty string, while the other two return
                // null.
                Assert.Equal("", net.loginSession());
                Assert.Null(net.CheckSession("s1"));
            }
        }

        [Fact]
        public void AcceptedAnswersGiveTokenTrialAndSession()
        {
            LiveDownloadNet net = new LiveDownloadNet();
            using (TestServer server = new TestServer(action =>
                action == "check" ? TestServer.Accept("{\"userId\":42,\"expired\":\"2027-01-31\"}")
                : action == "trial" ? TestServer.Accept("{\"trial\":\"2027-02-01 00:00:00\",\"trialLevel\":2,\"userId\":42}")
                : TestServer.Accept("session-9")))
            {
                Assert.Equal("session-9", net.loginSession());
                var token = net.CheckSession("session-9");
                Assert.Equal(42, token.userId);
                Assert.Equal("2027-01-31", token.expired);
                Assert.Equal("2027-02-01 00:00:00", net.getTrial().trial);
                // The first request, from loginSession, is dropped; the second, from CheckSession,
                // must carry the session in its payload.
                server.Requests.Take();
                Assert.Contains("session-9", server.Requests.Take().Item2);
            }
        }

        [Fact]
        public void PostedBodyIsThePackedTokenWithTheAction()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(tokenFile));
            // With this token saved, the payload logout sends must be exactly the file's text.
            File.WriteAllText(tokenFile, "{\"userId\":7,\"expired\":\"2027-03-01\"}");
            using (TestServer server = new TestServer(TestServer.Refuse))
            {
                new LiveDownloadNet().logout();
                Assert.Equal(Tuple.Create("logout", "{\"userId\":7,\"expired\":\"2027-03-01\"}"), server.Requests.Take());
            }
        }

        [Fact]
        public void UnreachableServerRaisesHeartbeatWithNoAnswerAndGivesNoTrial()
        {
            LiveDownloadNet net = new LiveDownloadNet();
            LiveDownloadNetEventArgs raised = null;
            net.CommandFormLiveDownloadNet += (sender, dt) => raised = dt;
            // No TestServer runs here, so the call fails to connect but still raises the event,
            // with a null answer.
            net.heartbeat();
            Assert.NotNull(raised);
            Assert.Null(raised.obj);
            Assert.Null(net.getTrial());
        }

        [Fact]
        public void AcceptedHeartbeatRaisesTheAnswer()
        {
            LiveDownloadNet net = new LiveDownloadNet();
            LiveDownloadNetEventArgs raised = null;
            net.CommandFormLiveDownloadNet += (sender, dt) => raised = dt;
            using (new TestServer(action => TestServer.Accept("")))
            {
                net.heartbeat();
            }
            // Accept's answer carries status 1 and message "ok", and the heartbeat passes both on
            // unchanged.
            Assert.Equal("ok", raised.cmd);
            Assert.Equal(1, ((BaseVo)raised.obj).status);
        }
    }
}
