/*
 * Names the result of checking an entry before it is added: one success value followed by four
 * separate reasons for rejecting the entry.
 */
namespace IxsaVan.IEadbarEditor
{
    /// <summary>
    /// 登録に追加する検索エンジンデータの有効チェック
    /// </summary>
    /// <remarks>OK以外の場合指定されたイベントハンドラにエラー内容を通知します。</remarks>
    public enum IEadItemValid
    {
        valid,                              //!<OK（例外なし）
        titleEmpty,                        //!<タイトルが空である
        URLEmpty,                           //!<URLが空である
        titleHaveSpace,                     //!<タイトルに半角の空白、タブ文字があった
        titleOverlap                        //!<タイトルが登録済みのものとかぶっている
    }
}
