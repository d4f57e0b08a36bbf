/*
 * Loads a set of message texts once, in the static constructor, by looking each one up through
 * GetString with a numeric id, then serves them through read-only static properties. Every field
 * is static readonly and assigned only in that constructor, so the texts are fixed after the type
 * is first touched and reading a property never causes another lookup. The properties fall into
 * groups by prefix: Autn_, Server_ and Client_ texts, then msg_title_ and msg_txt_ texts. Ids
 * mostly rise in field order, with two exceptions noted below.
 */
using System.Runtime.CompilerServices;

namespace AlarmButtonMonitor
{
    public struct MsgStrings
    {
        /// <summary>
        /// Runs once before the first use of any member; if a lookup throws here, the runtime
        /// raises a TypeInitializationException and every later use of MsgStrings fails the same
        /// way, so each id below must resolve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MsgStrings()
        {
            // The six Autn_ texts read ids 15334 through 15482, in declaration order.
            autnNot = GetString(15334);
            autnBlock = GetString(15366);
            autnOk = GetString(15394);
            autnErr = GetString(15420);
            autnNa = GetString(15460);
            autnBlockInfo = GetString(15482);
            // The server and client texts follow with ids 15710 through 15832.
            serverErr = GetString(15710);
            serverStart = GetString(15748);
            serverStop = GetString(15766);
            clientStart = GetString(15790);
            clientStop = GetString(15812);
            clientErr = GetString(15832);
            // titleError alone reads a low id, 908, far below the 15334 to 17794 range of the
            // other lookups.
            titleError = GetString(908);
            // titleSaveOk and titleBtnEditOk further down both read id 15872, so the two titles
            // come from the same lookup and change together.
            titleSaveOk = GetString(15872);
            // These eight msg_txt_ texts read ids 15894 through 16498.
            txtEmptyCompany = GetString(15894);
            txtSaveOk = GetString(15958);
            txtSaveErr = GetString(16000);
            txtSaveErrPortEmpty = GetString(16088);
            txtSaveErrPort = GetString(16152);
            txtNoConnect = GetString(16232);
            txtSaveErrPort2 = GetString(16348);
            txtServOutEmpty = GetString(16498);
            // This add group runs from 16576 to 17300, including txtPhAddMaxLimit among the btn
            // names.
            titleBtnAddOk = GetString(16576);
            txtBtnAddOk = GetString(16598);
            txtBtnAddErr = GetString(16766);
            txtBtnAddAnother = GetString(16826);
            txtBtnAddInBase = GetString(16922);
            txtBtnAddMaxLimit = GetString(16990);
            txtPhAddMaxLimit = GetString(17076);
            txtBtnAddNot = GetString(17180);
            txtBtnDellNot = GetString(17254);
            txtBtnNotSelect = GetString(17300);
            // The edit group reads 17346 to 17610, apart from the reused 15872 for titleBtnEditOk.
            titleBtnEditNum = GetString(17346);
            titleBtnEditOk = GetString(15872);
            txtBtnEditNum = GetString(17382);
            txtBtnEditOk = GetString(17546);
            txtBtnEditErr = GetString(17610);
            // Highest id in the set, 17794.
            txtBtnCopyOk = GetString(17794);
        }

        /// <summary>
        /// Each getter only returns its cached field, so repeated reads give the same reference
        /// without another lookup.
        /// </summary>
        public static string Autn_not { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnNot; } }
        public static string Autn_block { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnBlock; } }
        public static string Autn_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnOk; } }
        public static string Autn_err { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnErr; } }
        public static string Autn_na { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnNa; } }
        public static string Autn_block_info { [MethodImpl(MethodImplOptions.NoInlining)] get { return autnBlockInfo; } }
        public static string Server_err { [MethodImpl(MethodImplOptions.NoInlining)] get { return serverErr; } }
        public static string Server_start { [MethodImpl(MethodImplOptions.NoInlining)] get { return serverStart; } }
        public static string Server_stop { [MethodImpl(MethodImplOptions.NoInlining)] get { return serverStop; } }
        public static string Client_start { [MethodImpl(MethodImplOptions.NoInlining)] get { return clientStart; } }
        public static string Client_stop { [MethodImpl(MethodImplOptions.NoInlining)] get { return clientStop; } }
        public static string Client_err { [MethodImpl(MethodImplOptions.NoInlining)] get { return clientErr; } }

        /// <summary>
        /// msg_title_saveok and msg_title_btnedit_ok return texts looked up with the same id.
        /// </summary>
        public static string msg_title_error { [MethodImpl(MethodImplOptions.NoInlining)] get { return titleError; } }
        public static string msg_title_saveok { [MethodImpl(MethodImplOptions.NoInlining)] get { return titleSaveOk; } }

        /// <summary>
        /// Texts for these properties come from ids 15894 through 16498.
        /// </summary>
        public static string msg_txt_empty_company { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtEmptyCompany; } }
        public static string msg_txt_saveok { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtSaveOk; } }
        public static string msg_txt_saveerr { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtSaveErr; } }
        public static string msg_txt_saveerr_port_empty { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtSaveErrPortEmpty; } }
        public static string msg_txt_saveerr_port { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtSaveErrPort; } }
        public static string msg_txt_no_connect { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtNoConnect; } }
        public static string msg_txt_saveerr_port2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtSaveErrPort2; } }
        public static string msg_txt_servout_empty { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtServOutEmpty; } }

        /// <summary>
        /// Add-related texts, ids 16576 to 17300, in the order of their assignments.
        /// </summary>
        public static string msg_title_btnadd_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return titleBtnAddOk; } }
        public static string msg_txt_btnadd_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddOk; } }
        public static string msg_txt_btnadd_err { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddErr; } }
        public static string msg_txt_btnadd_another { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddAnother; } }
        public static string msg_txt_btnadd_in_base { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddInBase; } }
        public static string msg_txt_btnadd_max_limit { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddMaxLimit; } }
        public static string msg_txt_phadd_max_limit { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtPhAddMaxLimit; } }
        public static string msg_txt_btnadd_not { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnAddNot; } }
        public static string msg_txt_btndell_not { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnDellNot; } }
        public static string msg_txt_btn_not_select { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnNotSelect; } }

        /// <summary>
        /// Edit titles; msg_title_btnedit_ok shares its id with msg_title_saveok.
        /// </summary>
        public static string msg_title_btnedit_num { [MethodImpl(MethodImplOptions.NoInlining)] get { return titleBtnEditNum; } }
        public static string msg_title_btnedit_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return titleBtnEditOk; } }

        public static string msg_txt_btnedit_num { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnEditNum; } }
        public static string msg_txt_btnedit_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnEditOk; } }
        public static string msg_txt_btnedit_err { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnEditErr; } }

        /// <summary>
        /// Returns the text read with the highest id, 17794.
        /// </summary>
        public static string msg_txt_btn_copy_ok { [MethodImpl(MethodImplOptions.NoInlining)] get { return txtBtnCopyOk; } }

        /// <summary>
        /// Same wrapper over Strings.Get as GeoLocation.GetString; internal, so other types in the
        /// assembly can call it too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int e)
        {
            return Strings.Get(e);
        }

        /// <summary>
        /// Backing fields, declared in the same order as the properties; being static readonly,
        /// only the static constructor can assign them.
        /// </summary>
        private static readonly string autnNot;

        private static readonly string autnBlock;

        private static readonly string autnOk;

        private static readonly string autnErr;

        private static readonly string autnNa;

        private static readonly string autnBlockInfo;

        private static readonly string serverErr;

        private static readonly string serverStart;

        private static readonly string serverStop;

        private static readonly string clientStart;

        private static readonly string clientStop;

        private static readonly string clientErr;

        private static readonly string titleError;

        private static readonly string titleSaveOk;

        private static readonly string txtEmptyCompany;

        private static readonly string txtSaveOk;

        private static readonly string txtSaveErr;

        private static readonly string txtSaveErrPortEmpty;

        private static readonly string txtSaveErrPort;

        private static readonly string txtNoConnect;

        private static readonly string txtSaveErrPort2;

        private static readonly string txtServOutEmpty;

        private static readonly string titleBtnAddOk;

        private static readonly string txtBtnAddOk;

        private static readonly string txtBtnAddErr;

        private static readonly string txtBtnAddAnother;

        private static readonly string txtBtnAddInBase;

        private static readonly string txtBtnAddMaxLimit;

        private static readonly string txtPhAddMaxLimit;

        private static readonly string txtBtnAddNot;

        private static readonly string txtBtnDellNot;

        private static readonly string txtBtnNotSelect;

        private static readonly string titleBtnEditNum;

        private static readonly string titleBtnEditOk;

        private static readonly string txtBtnEditNum;

        private static readonly string txtBtnEditOk;

        private static readonly string txtBtnEditErr;

        /// <summary>
        /// A new message needs a field, an assignment in the static constructor and a getter; a
        /// field left unassigned stays null, and its property returns null.
        /// </summary>
        private static readonly string txtBtnCopyOk;
    }
}
