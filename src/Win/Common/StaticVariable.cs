namespace ZENLEREX.Win.Common
{
    /// <summary>
    /// Values the whole client shares.
    /// </summary>
    public class StaticVariable
    {
        /// <summary>
        /// The caption of every message window.
        /// </summary>
        public static string MessageBoxTitle = "系统提示";

        /// <summary>
        /// The signed-in user; the start sets it.
        /// </summary>
        public static string UserCode = "";
    }
}
