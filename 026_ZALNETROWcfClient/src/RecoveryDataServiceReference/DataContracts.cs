namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Name and Namespace must stay equal to the service's contract. Changing either makes the
    /// serializer treat incoming elements as unknown, so the members keep their default values.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ScanDescription", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class ScanDescription : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// OptionalField lets binary deserialization of a stream that lacks this field succeed,
        /// leaving the field at its default.
        /// </summary>
        [OptionalField] private System.Guid ScanIdField;
        [OptionalField] private bool IsProcessedField;
        [OptionalField] private System.DateTime ScanTimeField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// Guid and bool compare by value, so re-assigning the current value raises no
        /// notification.
        /// </summary>
        [DataMember] public System.Guid ScanId { get { return ScanIdField; } set { if (!ScanIdField.Equals(value)) { ScanIdField = value; RaisePropertyChanged("ScanId"); } } }
        [DataMember] public bool IsProcessed { get { return IsProcessedField; } set { if (!IsProcessedField.Equals(value)) { IsProcessedField = value; RaisePropertyChanged("IsProcessed"); } } }
        /// <summary>
        /// DateTime.Equals compares ticks only. A value with the same ticks but a different Kind is
        /// not stored and raises no notification.
        /// </summary>
        [DataMember] public System.DateTime ScanTime { get { return ScanTimeField; } set { if (!ScanTimeField.Equals(value)) { ScanTimeField = value; RaisePropertyChanged("ScanTime"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke reads the handler once. A subscriber removed between the
        /// check and the call therefore cannot cause a null reference. The name passed in must
        /// match the property name exactly, or bound listeners ignore the change.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Device", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.UsbDeviceDetector.Data")]
    public class Device : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string DeviceUniqueIdentifierField;
        [OptionalField] private string NameField;
        [OptionalField] private ZALNETRO.Enums.DeviceType TypeField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// Strings are compared by reference, not by text. Assigning a different string instance
        /// with the same characters still stores it and raises PropertyChanged. Assigning the same
        /// instance raises nothing.
        /// </summary>
        [DataMember] public string DeviceUniqueIdentifier { get { return DeviceUniqueIdentifierField; } set { if (!ReferenceEquals(DeviceUniqueIdentifierField, value)) { DeviceUniqueIdentifierField = value; RaisePropertyChanged("DeviceUniqueIdentifier"); } } }
        [DataMember] public string Name { get { return NameField; } set { if (!ReferenceEquals(NameField, value)) { NameField = value; RaisePropertyChanged("Name"); } } }
        [DataMember] public ZALNETRO.Enums.DeviceType Type { get { return TypeField; } set { if (!TypeField.Equals(value)) { TypeField = value; RaisePropertyChanged("Type"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="LicenseData", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.Infrastructure.Data")]
    public class LicenseData : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private ZALNETRO.Infrastructure.Data.LicenseMode ModeField;
        [OptionalField] private bool IsLifetimeField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public ZALNETRO.Infrastructure.Data.LicenseMode Mode { get { return ModeField; } set { if (!ModeField.Equals(value)) { ModeField = value; RaisePropertyChanged("Mode"); } } }
        [DataMember] public bool IsLifetime { get { return IsLifetimeField; } set { if (!IsLifetimeField.Equals(value)) { IsLifetimeField = value; RaisePropertyChanged("IsLifetime"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="VersionInfo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.Updater.Models")]
    public class VersionInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private System.Version VersionField;
        [OptionalField] private System.Uri DownloadLinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// System.Version is compared by reference. A new instance holding the same numbers still
        /// replaces the stored one and raises PropertyChanged.
        /// </summary>
        [DataMember] public System.Version Version { get { return VersionField; } set { if (!ReferenceEquals(VersionField, value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        [DataMember] public System.Uri DownloadLink { get { return DownloadLinkField; } set { if (!ReferenceEquals(DownloadLinkField, value)) { DownloadLinkField = value; RaisePropertyChanged("DownloadLink"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="CompatibilityDbVersionInfo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.Updater.CompatibilityDb")]
    public class CompatibilityDbVersionInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private int VersionField;
        [OptionalField] private string DownloadLinkField;
        [OptionalField] private long FileSizeField;
        [OptionalField] private string JsonStreamField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// Version here is an int compared by value, unlike VersionInfo.Version, which is a
        /// System.Version compared by reference.
        /// </summary>
        [DataMember] public int Version { get { return VersionField; } set { if (!VersionField.Equals(value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        /// <summary>
        /// DownloadLink is a string here but a System.Uri in VersionInfo. Code that moves links
        /// between the two must convert them.
        /// </summary>
        [DataMember] public string DownloadLink { get { return DownloadLinkField; } set { if (!ReferenceEquals(DownloadLinkField, value)) { DownloadLinkField = value; RaisePropertyChanged("DownloadLink"); } } }
        [DataMember] public long FileSize { get { return FileSizeField; } set { if (!FileSizeField.Equals(value)) { FileSizeField = value; RaisePropertyChanged("FileSize"); } } }
        [DataMember] public string JsonStream { get { return JsonStreamField; } set { if (!ReferenceEquals(JsonStreamField, value)) { JsonStreamField = value; RaisePropertyChanged("JsonStream"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="AppleBackupInfo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.Apple.Common")]
    public class AppleBackupInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// This contract declares no members. Every element the service sends for it ends up only
        /// in ExtensionData and is preserved for round-tripping, not exposed.
        /// </summary>
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="AppBackupSize", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class AppBackupSize : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="DiskInfo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DiskScanLib")]
    public class DiskInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="FileExtension", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DiskScanLib.Extensions")]
    public class FileExtension : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="IcloudVersion", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models")]
    public class IcloudVersion : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Each KnownType lets the DataContractSerializer accept that subclass wherever BasicData is
    /// declared in an operation. Without the entry, a message carrying that derived type fails to
    /// deserialize. A new subclass needs its own entry here.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="BasicData", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    [KnownType(typeof(Conversation))]
    [KnownType(typeof(Message))]
    [KnownType(typeof(WhatsappConversation))]
    [KnownType(typeof(WhatsappMessage))]
    [KnownType(typeof(Photo))]
    [KnownType(typeof(Video))]
    [KnownType(typeof(File))]
    [KnownType(typeof(Contact))]
    [KnownType(typeof(Event))]
    [KnownType(typeof(Call))]
    [KnownType(typeof(Note))]
    [KnownType(typeof(BrowserHistoryEntry))]
    public class BasicData : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Elements the service sends that this contract does not declare are kept here and written
        /// back out when the object is sent again. NonSerialized keeps them out of binary
        /// serialization, so that path loses them.
        /// </summary>
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private long IdField;
        [OptionalField] private bool IsRemovedField;
        /// <summary>
        /// DataSize is unsigned, while File.FileSize is signed. Copying one into the other needs an
        /// explicit cast and can overflow past long.MaxValue.
        /// </summary>
        [OptionalField] private ulong DataSizeField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public long Id { get { return IdField; } set { if (!IdField.Equals(value)) { IdField = value; RaisePropertyChanged("Id"); } } }
        [DataMember] public bool IsRemoved { get { return IsRemovedField; } set { if (!IsRemovedField.Equals(value)) { IsRemovedField = value; RaisePropertyChanged("IsRemoved"); } } }
        [DataMember] public ulong DataSize { get { return DataSizeField; } set { if (!DataSizeField.Equals(value)) { DataSizeField = value; RaisePropertyChanged("DataSize"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// These subclasses add no members and serialize only the BasicData fields. Each Name here must
    /// match the type the service sends for KnownType resolution to pick it.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Conversation", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Conversation : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Message", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Message : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="WhatsappConversation", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class WhatsappConversation : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="WhatsappMessage", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class WhatsappMessage : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Photo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Photo : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Video", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Video : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="File", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class File : BasicData {
        /// <summary>
        /// With no Order set, the serializer writes BasicData's members first, then these in
        /// alphabetical order. Adding Order values changes the expected element sequence.
        /// </summary>
        [OptionalField] private long FileSizeField;
        [OptionalField] private bool IsFolderField;
        [OptionalField] private string NameField;
        [OptionalField] private System.DateTime? CreatedAtField;
        [OptionalField] private long? ParentIdField;
        [OptionalField] private string PathField;
        [OptionalField] private System.DateTime? ModificationAtField;
        [DataMember] public long FileSize { get { return FileSizeField; } set { if (!FileSizeField.Equals(value)) { FileSizeField = value; RaisePropertyChanged("FileSize"); } } }
        [DataMember] public bool IsFolder { get { return IsFolderField; } set { if (!IsFolderField.Equals(value)) { IsFolderField = value; RaisePropertyChanged("IsFolder"); } } }
        [DataMember] public string Name { get { return NameField; } set { if (!ReferenceEquals(NameField, value)) { NameField = value; RaisePropertyChanged("Name"); } } }
        /// <summary>
        /// Nullable Equals treats null and null as equal, so clearing an already empty value raises
        /// nothing. Changing between null and a value does raise.
        /// </summary>
        [DataMember] public System.DateTime? CreatedAt { get { return CreatedAtField; } set { if (!CreatedAtField.Equals(value)) { CreatedAtField = value; RaisePropertyChanged("CreatedAt"); } } }
        /// <summary>
        /// Null and zero are distinct here. Setting 0 on a null ParentId stores it and raises
        /// PropertyChanged.
        /// </summary>
        [DataMember] public long? ParentId { get { return ParentIdField; } set { if (!ParentIdField.Equals(value)) { ParentIdField = value; RaisePropertyChanged("ParentId"); } } }
        [DataMember] public string Path { get { return PathField; } set { if (!ReferenceEquals(PathField, value)) { PathField = value; RaisePropertyChanged("Path"); } } }
        [DataMember] public System.DateTime? ModificationAt { get { return ModificationAtField; } set { if (!ModificationAtField.Equals(value)) { ModificationAtField = value; RaisePropertyChanged("ModificationAt"); } } }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Contact", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Contact : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Event", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Event : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Call", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Call : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Note", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class Note : BasicData {
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="BrowserHistoryEntry", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.RecoveryLib.Data")]
    public class BrowserHistoryEntry : BasicData {
    }
}
