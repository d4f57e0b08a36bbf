/*
 * Exercises the Surgard send buffer on a file of its own: an added record is handed out until
 * marked sent, is still there for a second manager on the same file, and is withheld once its
 * tries or its lifetime are used up.
 */
using System;
using System.IO;
using EVBEBEX.Buffers.Surgard;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    public class BufferTests : IDisposable
    {
        private readonly string Dir = Path.GetTempPath();
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets a fresh file name, which
        /// Dispose deletes.
        /// </summary>
        private readonly string Name = Guid.NewGuid() + ".bsqlite";

        public void Dispose() => File.Delete(Path.Combine(Dir, Name));

        private static BufferData Item() => new BufferData(1, 2, "1234", "E130", "01", "003");

        [Fact]
        public void SentItemIsNotHandedOutAgain()
        {
            var buffer = new BufferManager(Dir, Name);
            buffer.Add(Item());
            var item = buffer.GetToSend();
            Assert.Equal("E130", item.Code);
            buffer.Successed(item.Index);
            Assert.Null(buffer.GetToSend());
        }

        [Fact]
        public void UnsentItemSurvivesNewManager()
        {
            new BufferManager(Dir, Name).Add(Item());
            Assert.Equal("1234", new BufferManager(Dir, Name).GetToSend().Number);
        }

        [Fact]
        public void ItemPastTriesOrLifetimeIsNotHandedOut()
        {
            // With one try allowed, the first GetToSend uses it up and the second returns null.
            var buffer = new BufferManager(Dir, Name) { AttemptsToSend = 1 };
            buffer.Add(Item());
            Assert.NotNull(buffer.GetToSend());
            Assert.Null(buffer.GetToSend());
            // A zero lifetime makes the next added record expired at once.
            buffer.LifeTime = TimeSpan.Zero;
            buffer.Add(Item());
            Assert.Null(buffer.GetToSend());
        }
    }
}
