namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    /// <summary>
    /// Result code of a licence-service call; only OK is a success. ToTitle gives its text.
    /// </summary>
    public enum ServiceResult
    {
        OK,
        BadLoginPassword,
        AdminRightsRequired,
        AllLicensesUsed,
        IsNotMustMigrate,
        TicketNotExpired,
        TicketEmpty,
        TicketsMismatch,
        TicketExpired,
        DataNotFound,
        LicenseNotFound,
        HaspNotFound,
        UserNotFound,
        MigrateUsersListNotFound,
        UserEditModeNotFound,
        MigrateLicenseNotFound,
        CheckHaspLicensesNotFound,
        CheckHaspUsersNotFound,
        PinNotFound,
        FilterNotFound,
        TicketInvalid,
        RequestNotValid,
        ServerError,
        MustClose,
        MigratedCloudHasp
    }
}
