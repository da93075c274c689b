using System;
namespace IxsaVan.LpxDocument
{
    /// <summary>
    /// HTMLフォームの入力型の列挙型
    /// </summary>
	public enum Type
    {
        text,							//!<テキスト
		/// <summary>
		/// Gets its own value apart from text even though the remark text is the same.
		/// </summary>
		textarea,						//!<テキスト
        password,						//!<パスワード
        hidden,							//!<hidden
        radio,							//!<ラジオボタン
        checkbox,						//!<チェックボックス
        /// <summary>
        /// The select entry stands for a drop-down list element rather than an input type.
        /// </summary>
        select,							//!<マルチリターンコンボボックス
        file,							//!<ファイル
        submit,							//!<送信ボタン
        reset,							//!<リセットボタン
        button,							//!<ボタン
        image,							//!<画像ボタン
    }
}
