// Stands in for Android's main looper: one thread runs posted work in order. It carries a
// SynchronizationContext, so await continuations of main-loop code come back to it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.App
{
    internal sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly HashSet<Timer> _timers = new HashSet<Timer>();
        private readonly Thread _thread;

        public MainLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public void Post(Action action)
        {
            _queue.Add(action);
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            _queue.Add(() => callback(state));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            Invoke(() => callback(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>
        /// Runs the action on the main loop once the delay has passed.
        /// </summary>
        public void Schedule(TimeSpan delay, Action action)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                lock (_timers)
                {
                    _timers.Remove(timer);
                }
                timer.Dispose();
                Post(action);
            });
            lock (_timers)
            {
                _timers.Add(timer);
            }
            timer.Change(delay, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Runs the action on the main loop and waits for it; its exception is thrown here.
        /// </summary>
        public void Invoke(Action action)
        {
            if (IsCurrent)
            {
                action();
                return;
            }
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            Post(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            error?.Throw();
        }

        private void Run()
        {
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                SetSynchronizationContext(this);
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    StandInDevice.ReportError(ex);
                }
            }
        }
    }
}
