namespace CalvoVio.Helper.Enum
{
    public class SystemEnum
    {
        /// <summary>
        /// The user name an error is logged under; its name is written as text ("System").
        /// </summary>
        public enum ErrorLog
        {
            System
        }
    }
}
