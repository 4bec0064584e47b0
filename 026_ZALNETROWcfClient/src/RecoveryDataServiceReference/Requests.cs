namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Base of the export requests. When an operation declares this base type, every concrete
    /// subclass sent in its place must be listed as a KnownType, or serialization rejects it.
    /// ExportDataRequest is listed because ExportWithAdditionalDataRequest derives from it rather
    /// than from this class.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ExportRequestBase", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests.Export")]
    [KnownType(typeof(ExportDataRequest))]
    [KnownType(typeof(ExportWithAdditionalDataRequest))]
    [KnownType(typeof(ExportToPdfRequest))]
    [KnownType(typeof(ExportDataFromSDCardRequest))]
    public class ExportRequestBase : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// OptionalField lets the [Serializable] formatter read a stream that lacks this field. The
        /// field is then left null instead of failing.
        /// </summary>
        [OptionalField] private ScanDescription ScanDescriptionField;
        [OptionalField] private System.IO.DirectoryInfo DirectoryField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// Setters compare by reference. Assigning the same instance raises no event, but a
        /// different instance with equal content does.
        /// </summary>
        [DataMember] public ScanDescription ScanDescription { get { return ScanDescriptionField; } set { if (!ReferenceEquals(ScanDescriptionField, value)) { ScanDescriptionField = value; RaisePropertyChanged("ScanDescription"); } } }
        /// <summary>
        /// DirectoryInfo is not a data contract type. It is serialized through its own
        /// ISerializable data rather than as members declared here.
        /// </summary>
        [DataMember] public System.IO.DirectoryInfo Directory { get { return DirectoryField; } set { if (!ReferenceEquals(DirectoryField, value)) { DirectoryField = value; RaisePropertyChanged("Directory"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Inherits ExportDataRequest's members and adds AdditionalDataIds. It must stay in
    /// ExportRequestBase's KnownType list to be sent where the base is expected.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ExportWithAdditionalDataRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests.Export")]
    public class ExportWithAdditionalDataRequest : ExportDataRequest {
        [OptionalField] private long[] AdditionalDataIdsField;
        /// <summary>
        /// Null and empty arrays differ on the wire. Null goes as a nil element, and an empty array
        /// as an element with no items.
        /// </summary>
        [DataMember] public long[] AdditionalDataIds { get { return AdditionalDataIdsField; } set { if (!ReferenceEquals(AdditionalDataIdsField, value)) { AdditionalDataIdsField = value; RaisePropertyChanged("AdditionalDataIds"); } } }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ExportToPdfRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests.Export")]
    public class ExportToPdfRequest : ExportRequestBase {
        /// <summary>
        /// Keys are ScanType enum values. Both sides need the same enum members, because an enum
        /// value unknown to the receiver fails deserialization.
        /// </summary>
        [OptionalField] private System.Collections.Generic.Dictionary<ZALNETRO.Enums.RecoveryLibWrapper.ScanType, long[]> DataIdsField;
        [OptionalField] private long[] MessageIdsField;
        [OptionalField] private long[] WhatsappMessageIdsField;
        /// <summary>
        /// Keyed per scan type, whereas ExportDataFromSDCardRequest.DataIds is a flat array. The
        /// shared member name is fine because each lives in its own contract type.
        /// </summary>
        [DataMember] public System.Collections.Generic.Dictionary<ZALNETRO.Enums.RecoveryLibWrapper.ScanType, long[]> DataIds { get { return DataIdsField; } set { if (!ReferenceEquals(DataIdsField, value)) { DataIdsField = value; RaisePropertyChanged("DataIds"); } } }
        [DataMember] public long[] MessageIds { get { return MessageIdsField; } set { if (!ReferenceEquals(MessageIdsField, value)) { MessageIdsField = value; RaisePropertyChanged("MessageIds"); } } }
        /// <summary>
        /// Kept separate from MessageIds, so an id appears in whichever list names its source.
        /// </summary>
        [DataMember] public long[] WhatsappMessageIds { get { return WhatsappMessageIdsField; } set { if (!ReferenceEquals(WhatsappMessageIdsField, value)) { WhatsappMessageIdsField = value; RaisePropertyChanged("WhatsappMessageIds"); } } }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ExportDataFromSDCardRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests.Export")]
    public class ExportDataFromSDCardRequest : ExportRequestBase {
        /// <summary>
        /// Flat list of ids, without the per-ScanType grouping used by ExportToPdfRequest.
        /// </summary>
        [OptionalField] private long[] DataIdsField;
        [DataMember] public long[] DataIds { get { return DataIdsField; } set { if (!ReferenceEquals(DataIdsField, value)) { DataIdsField = value; RaisePropertyChanged("DataIds"); } } }
    }

    /// <summary>
    /// Sent when an activation happens. ActivationCode and Version are plain strings with no format
    /// check on this side.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ActivationEventRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class ActivationEventRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string ActivationCodeField;
        [OptionalField] private ZALNETRO.Infrastructure.Data.LicenseMode LicenseModeField;
        [OptionalField] private string VersionField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string ActivationCode { get { return ActivationCodeField; } set { if (!ReferenceEquals(ActivationCodeField, value)) { ActivationCodeField = value; RaisePropertyChanged("ActivationCode"); } } }
        /// <summary>
        /// Value-typed members compare with Equals, so reassigning the same enum value raises no
        /// event.
        /// </summary>
        [DataMember] public ZALNETRO.Infrastructure.Data.LicenseMode LicenseMode { get { return LicenseModeField; } set { if (!LicenseModeField.Equals(value)) { LicenseModeField = value; RaisePropertyChanged("LicenseMode"); } } }
        [DataMember] public string Version { get { return VersionField; } set { if (!ReferenceEquals(VersionField, value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="SoftwareBuildInfoEventRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class SoftwareBuildInfoEventRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Members are not IsRequired. If InstalledDate is absent from a message it stays
        /// DateTime.MinValue, the default.
        /// </summary>
        [OptionalField] private System.DateTime InstalledDateField;
        [OptionalField] private string VersionField;
        [OptionalField] private string ProductTypeField;
        [OptionalField] private string BuildNumberField;
        [OptionalField] private string InstalledItunesVersionField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// DateTime.Equals compares ticks only, so changing just the Kind raises no event.
        /// </summary>
        [DataMember] public System.DateTime InstalledDate { get { return InstalledDateField; } set { if (!InstalledDateField.Equals(value)) { InstalledDateField = value; RaisePropertyChanged("InstalledDate"); } } }
        [DataMember] public string Version { get { return VersionField; } set { if (!ReferenceEquals(VersionField, value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        [DataMember] public string ProductType { get { return ProductTypeField; } set { if (!ReferenceEquals(ProductTypeField, value)) { ProductTypeField = value; RaisePropertyChanged("ProductType"); } } }
        [DataMember] public string BuildNumber { get { return BuildNumberField; } set { if (!ReferenceEquals(BuildNumberField, value)) { BuildNumberField = value; RaisePropertyChanged("BuildNumber"); } } }
        [DataMember] public string InstalledItunesVersion { get { return InstalledItunesVersionField; } set { if (!ReferenceEquals(InstalledItunesVersionField, value)) { InstalledItunesVersionField = value; RaisePropertyChanged("InstalledItunesVersion"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Describes one GUI action. Page, control and action are free-form strings.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="GuiEventRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class GuiEventRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private ZALNETRO.Enums.ApplicationNames ApplicationNameField;
        [OptionalField] private string PageNameField;
        [OptionalField] private string ControlNameField;
        [OptionalField] private string ActionField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// ApplicationName is an enum member, so an application value the receiver does not know
        /// fails deserialization.
        /// </summary>
        [DataMember] public ZALNETRO.Enums.ApplicationNames ApplicationName { get { return ApplicationNameField; } set { if (!ApplicationNameField.Equals(value)) { ApplicationNameField = value; RaisePropertyChanged("ApplicationName"); } } }
        [DataMember] public string PageName { get { return PageNameField; } set { if (!ReferenceEquals(PageNameField, value)) { PageNameField = value; RaisePropertyChanged("PageName"); } } }
        [DataMember] public string ControlName { get { return ControlNameField; } set { if (!ReferenceEquals(ControlNameField, value)) { ControlNameField = value; RaisePropertyChanged("ControlName"); } } }
        [DataMember] public string Action { get { return ActionField; } set { if (!ReferenceEquals(ActionField, value)) { ActionField = value; RaisePropertyChanged("Action"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Carries exception text as plain strings. Null members are sent as nil and stay null on the
    /// receiving side.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="UnhandledErrorEventRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class UnhandledErrorEventRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string MessageField;
        [OptionalField] private string SourceField;
        [OptionalField] private string StackTraceField;
        [OptionalField] private string InnerExceptionStackTraceField;
        /// <summary>
        /// Same LicenseMode contract as ActivationEventRequest. Both sides must agree on its
        /// values.
        /// </summary>
        [OptionalField] private ZALNETRO.Infrastructure.Data.LicenseMode LicenseModeField;
        [OptionalField] private string VersionField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Message { get { return MessageField; } set { if (!ReferenceEquals(MessageField, value)) { MessageField = value; RaisePropertyChanged("Message"); } } }
        [DataMember] public string Source { get { return SourceField; } set { if (!ReferenceEquals(SourceField, value)) { SourceField = value; RaisePropertyChanged("Source"); } } }
        [DataMember] public string StackTrace { get { return StackTraceField; } set { if (!ReferenceEquals(StackTraceField, value)) { StackTraceField = value; RaisePropertyChanged("StackTrace"); } } }
        [DataMember] public string InnerExceptionStackTrace { get { return InnerExceptionStackTraceField; } set { if (!ReferenceEquals(InnerExceptionStackTraceField, value)) { InnerExceptionStackTraceField = value; RaisePropertyChanged("InnerExceptionStackTrace"); } } }
        [DataMember] public ZALNETRO.Infrastructure.Data.LicenseMode LicenseMode { get { return LicenseModeField; } set { if (!LicenseModeField.Equals(value)) { LicenseModeField = value; RaisePropertyChanged("LicenseMode"); } } }
        [DataMember] public string Version { get { return VersionField; } set { if (!ReferenceEquals(VersionField, value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Has no members. The operation's signature alone carries the meaning, and ExtensionData still
    /// keeps anything a newer service adds.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ScanPerformanceRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class ScanPerformanceRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Empty request type, used only to match the operation contract.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="DeviceOrIcloudBackupStatusRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class DeviceOrIcloudBackupStatusRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// No members. Only its contract Name and Namespace matter.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="BackupInfoRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class BackupInfoRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Empty marker request, like BackupInfoRequest.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ScanSelectedBackupInfoRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class ScanSelectedBackupInfoRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// IcloudOperationRequest is listed so it can be sent where this base type is declared.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="IcloudRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    [KnownType(typeof(IcloudOperationRequest))]
    public class IcloudRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string AppleIdField;
        [OptionalField] private string PasswordField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string AppleId { get { return AppleIdField; } set { if (!ReferenceEquals(AppleIdField, value)) { AppleIdField = value; RaisePropertyChanged("AppleId"); } } }
        /// <summary>
        /// Password is a plain string member. This class applies no masking or encoding to it.
        /// </summary>
        [DataMember] public string Password { get { return PasswordField; } set { if (!ReferenceEquals(PasswordField, value)) { PasswordField = value; RaisePropertyChanged("Password"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="IcloudOperationRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class IcloudOperationRequest : IcloudRequest {
        [OptionalField] private string BackupUdidField;
        [OptionalField] private IcloudVersion IcloudVersionField;
        [OptionalField] private System.IO.DirectoryInfo DownloadPathField;
        [DataMember] public string BackupUdid { get { return BackupUdidField; } set { if (!ReferenceEquals(BackupUdidField, value)) { BackupUdidField = value; RaisePropertyChanged("BackupUdid"); } } }
        /// <summary>
        /// Compared by reference like the string members. Assigning the same instance raises no
        /// event.
        /// </summary>
        [DataMember] public IcloudVersion IcloudVersion { get { return IcloudVersionField; } set { if (!ReferenceEquals(IcloudVersionField, value)) { IcloudVersionField = value; RaisePropertyChanged("IcloudVersion"); } } }
        [DataMember] public System.IO.DirectoryInfo DownloadPath { get { return DownloadPathField; } set { if (!ReferenceEquals(DownloadPathField, value)) { DownloadPathField = value; RaisePropertyChanged("DownloadPath"); } } }
    }

    /// <summary>
    /// IdeviceDecryptOperationRequest must stay listed here to be accepted in place of this base
    /// type.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="IdeviceOperationRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    [KnownType(typeof(IdeviceDecryptOperationRequest))]
    public class IdeviceOperationRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string DeviceUdidField;
        [OptionalField] private ZALNETRO.Enums.DeviceType DeviceTypeField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string DeviceUdid { get { return DeviceUdidField; } set { if (!ReferenceEquals(DeviceUdidField, value)) { DeviceUdidField = value; RaisePropertyChanged("DeviceUdid"); } } }
        [DataMember] public ZALNETRO.Enums.DeviceType DeviceType { get { return DeviceTypeField; } set { if (!DeviceTypeField.Equals(value)) { DeviceTypeField = value; RaisePropertyChanged("DeviceType"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="IdeviceDecryptOperationRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class IdeviceDecryptOperationRequest : IdeviceOperationRequest {
        [OptionalField] private System.IO.DirectoryInfo BackupFolderField;
        /// <summary>
        /// Passcode is held and sent as a plain string, like Password in IcloudRequest.
        /// </summary>
        [OptionalField] private string PasscodeField;
        [DataMember] public System.IO.DirectoryInfo BackupFolder { get { return BackupFolderField; } set { if (!ReferenceEquals(BackupFolderField, value)) { BackupFolderField = value; RaisePropertyChanged("BackupFolder"); } } }
        [DataMember] public string Passcode { get { return PasscodeField; } set { if (!ReferenceEquals(PasscodeField, value)) { PasscodeField = value; RaisePropertyChanged("Passcode"); } } }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="GetBackupSizeRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Requests")]
    public class GetBackupSizeRequest : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private ZALNETRO.Enums.DeviceType DeviceTypeField;
        /// <summary>
        /// Each Guid names one scan. Duplicates or an empty array are not rejected by this class.
        /// </summary>
        [OptionalField] private System.Guid[] ScanIdsField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public ZALNETRO.Enums.DeviceType DeviceType { get { return DeviceTypeField; } set { if (!DeviceTypeField.Equals(value)) { DeviceTypeField = value; RaisePropertyChanged("DeviceType"); } } }
        [DataMember] public System.Guid[] ScanIds { get { return ScanIdsField; } set { if (!ReferenceEquals(ScanIdsField, value)) { ScanIdsField = value; RaisePropertyChanged("ScanIds"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}
