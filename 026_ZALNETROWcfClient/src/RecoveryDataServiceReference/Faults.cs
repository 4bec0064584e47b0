namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Fault detail type returned by the recovery service. It has no data members, so the type
    /// alone tells the caller what went wrong. The Name and Namespace in the DataContract must
    /// match the service's exactly, or the client cannot match the detail and surfaces an untyped
    /// fault.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="NoInternet", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class NoInternet : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// NonSerialized keeps extension data out of the [Serializable] formatter path. Only the
        /// data contract serializer fills this field.
        /// </summary>
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Keeps members that a newer service sends but this class does not declare, so they
        /// survive a round trip instead of being dropped. Browsable(false) hides the property from
        /// designer property grids.
        /// </summary>
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is read once by the null-conditional call. With no subscribers nothing
        /// happens, and an unsubscribe racing the call cannot cause a null reference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same shape as NoInternet. Only the contract Name tells this fault apart, so the class can be
    /// renamed but Name cannot.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="LicenseError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class LicenseError : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Matched purely by contract Name and Namespace, like the other faults in this file.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="RecoveryError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class RecoveryError : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Carries no cancellation details. Callers learn only that the operation stopped.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="OperationCanceled", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class OperationCanceled : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// No size figures travel with this fault. Only its type reaches the client.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="NotEnoughSpaceError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class NotEnoughSpaceError : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Empty detail type. Renaming the contract Name would stop the client from recognising this
    /// fault.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="CloudBackupFailed", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class CloudBackupFailed : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Does not say which file was missing. The detail has no members.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="FileNotFound", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class FileNotFound : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Matched by contract Name, with no payload.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="NotBackup", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class NotBackup : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same empty shape. The contract Name is its only distinguishing data.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="DevicePincodeProtected", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class DevicePincodeProtected : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// No limit value is carried. Only the fault type reaches the caller.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="DeviceServiceLimit", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class DeviceServiceLimit : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Catch-all device fault, still matched by its own contract Name.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="DeviceUnknownError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class DeviceUnknownError : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Empty detail. Changing Name or Namespace breaks matching on the client.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="NoDecryptionKeysError", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class NoDecryptionKeysError : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Fault detail with no members, matched by Name and Namespace.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="RestoreException", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class RestoreException : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same shape as the other faults. The type is the whole message.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ExportException", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Exceptions")]
    public class ExportException : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}
