/*
 * Repeats ExecuteAsync on a thread-pool task, waiting LoopDelay between runs, until it returns
 * false. Start returns at once, and each call starts another independent loop. ExecuteAsync can
 * call TakeFirstDelay so that it waits on the first pass only.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TinyFactory.Background
{
    // Фоновая служба: ExecuteAsync повторяется через LoopDelay, пока возвращает true
    public abstract class LoopService
    {
        private bool firstDelayTaken;

        protected abstract TimeSpan LoopDelay { get; set; }

        protected abstract Task<bool> ExecuteAsync(CancellationToken stoppingToken);

        // Задержка только при первом вызове
        protected async Task TakeFirstDelay(int milliseconds)
        {
            if (firstDelayTaken)
                return;

            firstDelayTaken = true;
            await Task.Delay(milliseconds);
        }

        internal void Start()
        {
            Task.Run(Loop);
        }

        private async Task Loop()
        {
            // The token passed is always CancellationToken.None, so the loop stops only when
            // ExecuteAsync returns false or throws. LoopDelay is read on every pass, so a change
            // applies to the next wait.
            while (await ExecuteAsync(CancellationToken.None))
                await Task.Delay(LoopDelay);
        }
    }
}
