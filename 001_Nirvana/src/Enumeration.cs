/*
 * Shared enums. NotificationType member names are compared as strings with NotificationData.type,
 * so renaming one changes matching. The trailing count and Count equal the number of members
 * before them, 6 and 8.
 */
namespace Nirvana
{
    public enum LoginKey
    {
        Token2,
        AccountType,
        FcmFlag,
        NotNeedPhp,
        CurrencyType,
        LoginSpId,
        count,
    }

    public enum PayVerifyResult
    {
        Success,
        Failed,
        Completed,
    }

    public enum BehaviourType
    {
        SelectServer,
        CreateRole,
        RoleLogin,
        LevelUp,
        RoleLogout,
        ResetRoleName,
        VipLevelUp,
        GiftCodeUse,
        Count
    }

    public enum PayType
    {
        Standard,
        AppStore
    }
    public enum NotificationType
    {
        everyWeek,
        everyDay,
        once,
    }
}
