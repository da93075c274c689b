/*
 * Extends DalrotroEngine with more per-engine settings and a check of whether the entry can be
 * registered. ItemValidator tests the inherited Text before SubText and returns the first failure.
 */
using System;
using System.Windows.Forms;
using IxsaVan;
using IxsaVan.DalrotroView;

namespace IxsaVan.Sleipnir
{
    public class SleipnirEngine : DalrotroEngine
    {

        #region プロパティ
        private string engineURLLast = "";
        public string URLLast
        {
            get { return this.engineURLLast; }
            // Trim runs on every assignment, so " x " is stored as "x". Assigning null throws
            // NullReferenceException.
            set { this.engineURLLast = value.Trim(); }
        }

        private int engineEncode = 0;
        public int Encode
        {
            get { return this.engineEncode; }
            set { this.engineEncode = value; }
        }

        private bool engineLock = false;
        public bool Lock
        {
            get { return this.engineLock; }
            set { this.engineLock = value; }
        }

        private int engineShortcut = 0;
        public int Shortcut
        {
            get { return this.engineShortcut; }
            set { this.engineShortcut = value; }
        }

        private int engineComboIcon = 0;
        public int ComboIcon
        {
            get { return this.engineComboIcon; }
            set { this.engineComboIcon = value; }
        }

        #endregion

        /// <summary>
        /// エンジンの入力内容が登録可能かをチェックします。
        /// </summary>
        /// <returns>タイトルが空 = textEmpty, サブテキストが空 = subTextEmpty, 登録できる = valid</returns>
        public SleipnirItemValid ItemValidator()
        {
            // Only "" counts as empty, so a text of spaces passes. When both texts are empty the
            // result is textEmpty, because Text is tested first.
            if (this.Text == "")
                return SleipnirItemValid.textEmpty;
            else if (this.SubText == "")
                return SleipnirItemValid.subTextEmpty;
            
            return SleipnirItemValid.valid;
        }

    }
}
