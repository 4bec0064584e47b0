using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.ServiceModel.Activation;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;

namespace ZALNETRO.WcfClient.RecoveryDataServiceReference
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data", Name = "PhoneType")]
    public enum PhoneType
    {
        [EnumMember]
        Mobile,
        [EnumMember]
        Landline
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLibWrapper", Name = "RecoveryProgress")]
    public enum RecoveryProgress
    {
        [EnumMember]
        Finished,
        [EnumMember]
        Canceled,
        [EnumMember]
        InProgress,
        [EnumMember]
        Failed,
        [EnumMember]
        Paused,
        [EnumMember]
        PartCompleted
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig", Name = "StoreLinkType")]
    public enum StoreLinkType
    {
        [EnumMember]
        Compatibility,
        [EnumMember]
        Features,
        [EnumMember]
        Requirements,
        [EnumMember]
        Jailbreak,
        [EnumMember]
        Root
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig", Name = "SettingLinkType")]
    public enum SettingLinkType
    {
        [EnumMember]
        Facebook,
        [EnumMember]
        Twitter,
        [EnumMember]
        GooglePlus,
        [EnumMember]
        BuyLink,
        [EnumMember]
        UpgradeLink
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig", Name = "SupportLinkType")]
    public enum SupportLinkType
    {
        [EnumMember]
        HowToUseConsole,
        [EnumMember]
        RecoverFromAndroid,
        [EnumMember]
        RecoverFromSdCard,
        [EnumMember]
        RecoverFromWindowsPhone,
        [EnumMember]
        RecoverFromIos,
        [EnumMember]
        AndroidSupport,
        [EnumMember]
        IosSupport,
        [EnumMember]
        WindowsPhoneSupport,
        [EnumMember]
        SdCardSupport,
        [EnumMember]
        LiveChat,
        [EnumMember]
        MailTo,
        [EnumMember]
        SupportTicket
    }
}
