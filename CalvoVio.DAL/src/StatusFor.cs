namespace CalvoVio.DAL.Model
{
    /// <summary>
    /// The screen a status is edited under; the value is stored on the status as its
    /// SecurityKeyID (the same numbers StatusRepository.AddNewStatus branches on).
    /// </summary>
    public enum StatusFor
    {
        ProcessingItemStatus = 1,
        WebFormStatus = 2,
        TestFlowStatus = 12,
        LeadStatus = 35,
        IssueTrackerStatus = 71,
        QuestionnaireStatus = 127,
        SalesStatus = 141,
        SynergyPortal = 197,
        PolicyInceptionStatus = 273
    }
}
