/*
 * Toggles the enabled state of paired buttons held in a two-column array, flipping both buttons of
 * each pair whose two entries are Buttons.
 */
using System.Windows.Forms;

namespace UtilityApplication {

    /// <summary>
    ///  Command :: Changeover.cs :: <br/>
    /// </summary>
    class Changeover {

        private object[,] cmds;

        /// <summary>
        /// 交換するペアを引数で受け取る
        /// </summary>
        /// <param name="cmds">交換するペア</param>
        public Changeover(object[,] cmds) {
            this.cmds = cmds;
        }

        /// <summary>
        /// 引数として受け取ったcmdsが保持するペアを交換する
        /// 交換対象のボタンのみgroupBox2を有効/無効化
        /// </summary>
        public void Execute() {
            // Length counts every element of the two-dimensional array, so halving it gives the
            // row count for two columns: three pairs give Length 6 and three passes.
            for (int i = 0, length = cmds.Length / 2; i < length; i++) {
                if (cmds[i, 0] is Button && cmds[i, 1] is Button) {
                    Button buttonA = (Button)cmds[i, 0];
                    Button buttonB = (Button)cmds[i, 1];

                    // Each call flips the current state, so running Execute twice restores the
                    // buttons.
                    buttonA.Enabled = !buttonA.Enabled;
                    buttonB.Enabled = !buttonB.Enabled;
                }
            }
        }
    }
}
