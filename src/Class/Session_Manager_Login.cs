/*
 * Keeps the login in the app's shared preferences, so that a saved login skips sign-in at launch.
 */
using Android.Content;

namespace DrameTia.Class
{
    /// <summary>
    /// Every instance opens the same preference file by name, so an instance made anywhere reads
    /// what another instance wrote.
    /// </summary>
    public class Session_Manager_Login
    {
        private const string PREF_NAME = "DrameTiaLogin";
        private const string KEY_IS_LOGGEDIN = "isLoggedIn";
        private const string KEY_PASSWORD = "password";
        private const string KEY_USERNAME = "userName";
        private const string KEY_USERID = "userId";
        private const string KEY_REFERRAL = "referral";
        private ISharedPreferences pref;
        private ISharedPreferencesEditor editor;

        public Session_Manager_Login(Context context)
        {
            pref = context.GetSharedPreferences(PREF_NAME, FileCreationMode.Private);
            // One editor serves all setters, and each setter commits its single change straight
            // away.
            editor = pref.Edit();
        }

        /// <summary>
        /// False until setUserLoggedIn(true) is committed, and false again after clearSession.
        /// </summary>
        public bool isUserLogin() { return pref.GetBoolean(KEY_IS_LOGGEDIN, false); }
        public void setUserLoggedIn(bool isLoggedIn) { editor.PutBoolean(KEY_IS_LOGGEDIN, isLoggedIn).Commit(); }
        public void setSavedPassword(string password) { editor.PutString(KEY_PASSWORD, password).Commit(); }
        public void setSavedUserName(string userName) { editor.PutString(KEY_USERNAME, userName).Commit(); }
        /// <summary>
        /// A key that was never saved, or that clearSession removed, reads as an empty string.
        /// </summary>
        public string getSavedUserName() { return pref.GetString(KEY_USERNAME, ""); }
        public void setSavedUserId(string userId) { editor.PutString(KEY_USERID, userId).Commit(); }
        public string getSavedUserId() { return pref.GetString(KEY_USERID, ""); }
        public void setKEY_Referral(string referral) { editor.PutString(KEY_REFERRAL, referral).Commit(); }
        public string getKEY_Referral() { return pref.GetString(KEY_REFERRAL, ""); }
        /// <summary>
        /// Removes every key, so the saved password, user name, user id and referral go along with
        /// the login flag.
        /// </summary>
        public void clearSession() { editor.Clear().Commit(); }
    }
}
