// Stand-in for UniTask: an awaitable finished on the frame loop. It captures no SynchronizationContext:
// whoever awaits it resumes in the frame that finishes it.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public class UniTask
    {
        bool finished;
        Action continuation;

        /// <summary>Finishes after that much game time.</summary>
        public static UniTask Delay(TimeSpan delay)
        {
            var task = new UniTask();
            Engine.After(delay.TotalSeconds, task.Finish);
            return task;
        }

        internal void Finish()
        {
            finished = true;
            continuation?.Invoke();
        }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public readonly struct Awaiter : INotifyCompletion
        {
            readonly UniTask task;
            public Awaiter(UniTask task) => this.task = task;
            public bool IsCompleted => task.finished;
            public void OnCompleted(Action continuation) => task.continuation += continuation;
            public void GetResult() { }
        }
    }
}
