namespace VPNManagementToolLib.DataModel.Auth
{
    /// <summary>
    /// ユーザ情報を格納するモデルクラス
    /// </summary>
    public class clsUserInfo
    {
        #region クラス定数
        /// <summary>
        /// 権限種別：運用ユーザ
        /// </summary>
        public const string PERM_TYPE_OPERATIONAL_USER = "1";
        /// <summary>
        /// 権限種別：全権管理者
        /// </summary>
        public const string PERM_TYPE_DOMAIN_MANAGER = "100";
        /// <summary>
        /// 権限種別：管理者
        /// </summary>
        public const string PERM_TYPE_ADMINISTRATOR = "101";
        /// <summary>
        /// 権限種別：一般ユーザ
	    /// </summary>
        public const string PERM_TYPE_NORMAL_USER = "102";
        #endregion

        #region プロパティ
        /// <summary>
        /// ユーザID str<= 32
        /// ユーザ照会・追加・修正・削除
        /// アクセス状況照会
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// ユーザパスワード hex(str)<= 64
        /// ユーザ追加・修正
        /// </summary>
        public string UserPasswd { get; set; }
        /// <summary>
        /// 権限種別
        /// ユーザ照会
        /// ユーザ追加・修正
        /// </summary>
        public string PermType { get; set; }
        /// <summary>
        /// 氏名 str<= 30 minOccurs="0"
        /// ユーザ追加・修正
        /// アクセス状況照会
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// 所属名 str<= 30
        /// ユーザ追加・修正
        /// </summary>
        public string BelongsName { get; set; }
        /// <summary>
        /// メールアドレス str<= 200
        /// ユーザ追加・修正
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 代理配付表示順序
        /// ユーザ照会・追加・修正
        /// </summary>
        public string DispOrder { get; set; }
        /// <summary>
        /// ユーザの追加の戻り値に返却される用のプロパティ
        /// </summary>
        public string UserNo { get; set; }
        /// <summary>
        /// ユーザの更新で新しいユーザID名をセットする用のプロパティ
        /// </summary>
        public string NewUserId { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 空インスタンスの初期化
        /// </summary>
        public clsUserInfo(){}
        /// <summary>
        /// 複製インスタンスの初期化
        /// </summary>
		public clsUserInfo (clsUserInfo userInfo)
        {
            // A null source gives an instance with every property null.
            if (userInfo != null)
            {
                // All fields are strings, so copying the reference is enough. The copy still keeps
                // its own values when the source's properties are later reassigned.
                this.UserId = userInfo.UserId;
                // The password is copied as well, so any copy holds the same credential as the
                // source.
                this.UserPasswd = userInfo.UserPasswd;
                this.PermType = userInfo.PermType;
                this.FullName = userInfo.FullName;
                this.BelongsName = userInfo.BelongsName;
                this.Email = userInfo.Email;
                this.DispOrder = userInfo.DispOrder;
                // UserNo and NewUserId are copied too, so a copy keeps the number returned by an
                // add and any pending rename.
                this.UserNo = userInfo.UserNo;
                this.NewUserId = userInfo.NewUserId;
            }
        }
        #endregion
    }
}
