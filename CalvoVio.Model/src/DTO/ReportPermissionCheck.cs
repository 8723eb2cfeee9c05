namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// ReportPermissionId values of dbo.GetAllReportPermissionByUser rows that give no menu link;
    /// the view permission, which does, comes first (1).
    /// </summary>
    public static class ReportPermissionCheck
    {
        public const int ICanDraftEditReports = 2;
        public const int ICanApprove = 3;
    }
}
