namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// HelpTextPermissionId values of GetAllHelpTextPermissionByUser rows that give no menu link;
    /// numbered as ReportPermissionCheck, the view permission being 1.
    /// </summary>
    public static class HelpTextPermissionCheck
    {
        public const int ICanDraftEditHelpTexts = 2;
        public const int ICanApprove = 3;
    }
}
