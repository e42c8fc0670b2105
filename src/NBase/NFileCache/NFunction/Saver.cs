using System;
using Swift.Infra;

namespace NBase.NFileCache.NFunction
{
    /// <summary>
    /// ファイルセーバー
    /// </summary>
    public class Saver
    {
        private static int lastTick = 0;

        /// <summary>
        /// ファイルのセーブを行う
        /// </summary>
        /// <param name='forceSave'>
        /// 1秒以内のセーブ呼び出しスキップを禁止するならtrueを指定する
        /// </param>
        public static void Save(bool forceSave = false)
        {
            // 保存
            int currentTick = System.Environment.TickCount;

            // Without forceSave, a call within 1000 ms of the last save is skipped. The changed
            // set is kept for the next save that runs. TickCount wraps to negative after about
            // 24.9 days; the unsigned elapsed difference keeps this comparison valid across the wrap.
            if (false == forceSave && unchecked((uint)(currentTick - lastTick)) < 1000)
            {
                return;
            }
            lastTick = currentTick;

            foreach (var pair in NFeature.Static.ChangeTableTree)
            {
                NPrivate.Common.FileWriteFlush(pair.Value);
            }

            NFeature.Static.ChangeTableTree.Clear();

        }
    }
}
