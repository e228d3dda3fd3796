// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through one HttpClient on a background task.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();

        private static int running;

        private static bool registered;

        private readonly Task task;

        private readonly CancellationTokenSource cancel = new CancellationTokenSource();

        private int waitedFrame = -1;

        private byte[] data;

        private string failure;

        public WWW(string url) : this(url, null)
        {
        }

        /// <summary>
        /// form があれば POST、なければ GET
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            if (!registered)
            {
                registered = true;
                EngineHost.AddBusyCheck(() => Volatile.Read(ref running) > 0);
            }
            Interlocked.Increment(ref running);
            task = Task.Run(async () =>
            {
                try
                {
                    using var response = form == null ? await client.GetAsync(url, cancel.Token)
                        : await client.PostAsync(url, new FormUrlEncodedContent(form.fields), cancel.Token);
                    data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (!response.IsSuccessStatusCode) failure = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
                finally
                {
                    Interlocked.Decrement(ref running);
                }
            });
        }

        public bool isDone => Finished();

        public override bool keepWaiting => !Finished();

        public string error => Finished() ? failure : null;

        public byte[] bytes => Finished() ? data ?? Array.Empty<byte>() : Array.Empty<byte>();

        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>
        /// 通信中なら打ち切る
        /// </summary>
        public void Dispose() => cancel.Cancel();

        /// <summary>
        /// 模擬時計が通信を追い越さないよう、通信中は1フレームにつき最大1フレーム分を実時間で待つ
        /// </summary>
        private bool Finished()
        {
            // Unity's WWW never blocks on isDone, keepWaiting, error or bytes, but here the first
            // such check in a frame may wait up to EngineHost.FrameTime seconds of real time.
            if (!task.IsCompleted && waitedFrame != Time.frameCount)
            {
                waitedFrame = Time.frameCount;
                task.Wait(TimeSpan.FromSeconds(EngineHost.FrameTime));
            }
            return task.IsCompleted;
        }
    }
}
