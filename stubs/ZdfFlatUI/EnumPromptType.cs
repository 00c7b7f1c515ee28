// Stand-in for ZdfFlatUI's EnumPromptType: the kind of a message box or notification.
namespace ZdfFlatUI
{
    public enum EnumPromptType
    {
        Info,
        Success,
        Error
    }
}
