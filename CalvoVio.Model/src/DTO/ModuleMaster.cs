namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Area a cancellation reason is kept under; the value is stored as the reason's SecurityKeyID,
    /// so each is the area's main security key (the numbers StatusFor uses for the same areas).
    /// </summary>
    public enum ModuleMaster
    {
        Processings = Enumeration.SecurityKey.ProcessingItem,
        WebSite = Enumeration.SecurityKey.PreFilledForm,
        Assessments = Enumeration.SecurityKey.TestFlows,
        LeadMaster = Enumeration.SecurityKey.Leads,
        IssueTracker = Enumeration.SecurityKey.IssueTracker,
        SalesMaster = Enumeration.SecurityKey.Sales
    }
}
