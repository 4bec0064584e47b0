namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    /// <summary>
    /// Data contract for the service's HomeLink. Name and Namespace must match the service: a
    /// member the client does not know goes to ExtensionData, and one the service leaves out keeps
    /// its default. DebuggerStepThrough makes the debugger step over these accessors.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="HomeLink", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class HomeLink : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Kept out of binary serialization; only the data contract serializer fills it. On a round
        /// trip it sends the unknown members back.
        /// </summary>
        [NonSerialized] private ExtensionDataObject extensionDataField;
        /// <summary>
        /// OptionalField lets binary deserialization of a stream without this field leave it at its
        /// default instead of failing.
        /// </summary>
        [OptionalField] private HomeLinkType TypeField;
        [OptionalField] private string LinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        /// <summary>
        /// Value types compare with Equals, so setting the same Type again raises no
        /// PropertyChanged.
        /// </summary>
        [DataMember] public HomeLinkType Type { get { return TypeField; } set { if (!TypeField.Equals(value)) { TypeField = value; RaisePropertyChanged("Type"); } } }
        /// <summary>
        /// Strings compare by reference, so an equal string from another instance is still stored
        /// and still raises PropertyChanged.
        /// </summary>
        [DataMember] public string Link { get { return LinkField; } set { if (!ReferenceEquals(LinkField, value)) { LinkField = value; RaisePropertyChanged("Link"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same shape as HomeLink, typed by SupportLinkType.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="SupportLink", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class SupportLink : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private SupportLinkType TypeField;
        [OptionalField] private string LinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public SupportLinkType Type { get { return TypeField; } set { if (!TypeField.Equals(value)) { TypeField = value; RaisePropertyChanged("Type"); } } }
        [DataMember] public string Link { get { return LinkField; } set { if (!ReferenceEquals(LinkField, value)) { LinkField = value; RaisePropertyChanged("Link"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same shape as HomeLink, typed by SettingLinkType.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="SettingLink", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class SettingLink : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private SettingLinkType TypeField;
        [OptionalField] private string LinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public SettingLinkType Type { get { return TypeField; } set { if (!TypeField.Equals(value)) { TypeField = value; RaisePropertyChanged("Type"); } } }
        [DataMember] public string Link { get { return LinkField; } set { if (!ReferenceEquals(LinkField, value)) { LinkField = value; RaisePropertyChanged("Link"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Same shape as HomeLink, typed by StoreLinkType.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="StoreLink", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class StoreLink : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private StoreLinkType TypeField;
        [OptionalField] private string LinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public StoreLinkType Type { get { return TypeField; } set { if (!TypeField.Equals(value)) { TypeField = value; RaisePropertyChanged("Type"); } } }
        [DataMember] public string Link { get { return LinkField; } set { if (!ReferenceEquals(LinkField, value)) { LinkField = value; RaisePropertyChanged("Link"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Question and answer text as the service sends it; either is null when left out.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="SupportFaq", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class SupportFaq : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string QuestionField;
        [OptionalField] private string AnswerField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Question { get { return QuestionField; } set { if (!ReferenceEquals(QuestionField, value)) { QuestionField = value; RaisePropertyChanged("Question"); } } }
        [DataMember] public string Answer { get { return AnswerField; } set { if (!ReferenceEquals(AnswerField, value)) { AnswerField = value; RaisePropertyChanged("Answer"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="StorePurchaseOption", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class StorePurchaseOption : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private int IdField;
        /// <summary>
        /// Mode uses the shared LicenseMode type, so client and service must agree on its members
        /// and values.
        /// </summary>
        [OptionalField] private ZALNETRO.Infrastructure.Data.LicenseMode ModeField;
        [OptionalField] private string TitleField;
        [OptionalField] private string ShortDescriptionField;
        [OptionalField] private string DescriptionField;
        [OptionalField] private string CompareTitleField;
        [OptionalField] private StorePurchaseOptionVariation[] VariationsField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public int Id { get { return IdField; } set { if (!IdField.Equals(value)) { IdField = value; RaisePropertyChanged("Id"); } } }
        [DataMember] public ZALNETRO.Infrastructure.Data.LicenseMode Mode { get { return ModeField; } set { if (!ModeField.Equals(value)) { ModeField = value; RaisePropertyChanged("Mode"); } } }
        [DataMember] public string Title { get { return TitleField; } set { if (!ReferenceEquals(TitleField, value)) { TitleField = value; RaisePropertyChanged("Title"); } } }
        [DataMember] public string ShortDescription { get { return ShortDescriptionField; } set { if (!ReferenceEquals(ShortDescriptionField, value)) { ShortDescriptionField = value; RaisePropertyChanged("ShortDescription"); } } }
        [DataMember] public string Description { get { return DescriptionField; } set { if (!ReferenceEquals(DescriptionField, value)) { DescriptionField = value; RaisePropertyChanged("Description"); } } }
        [DataMember] public string CompareTitle { get { return CompareTitleField; } set { if (!ReferenceEquals(CompareTitleField, value)) { CompareTitleField = value; RaisePropertyChanged("CompareTitle"); } } }
        /// <summary>
        /// Replacing the array raises PropertyChanged; changing an element inside it does not.
        /// </summary>
        [DataMember] public StorePurchaseOptionVariation[] Variations { get { return VariationsField; } set { if (!ReferenceEquals(VariationsField, value)) { VariationsField = value; RaisePropertyChanged("Variations"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Period and Price are carried as text, and nothing here parses them.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="StorePurchaseOptionVariation", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class StorePurchaseOptionVariation : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private int IdField;
        [OptionalField] private string PeriodField;
        [OptionalField] private string PriceField;
        [OptionalField] private string BuyLinkField;
        [OptionalField] private string UpgradeLinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public int Id { get { return IdField; } set { if (!IdField.Equals(value)) { IdField = value; RaisePropertyChanged("Id"); } } }
        [DataMember] public string Period { get { return PeriodField; } set { if (!ReferenceEquals(PeriodField, value)) { PeriodField = value; RaisePropertyChanged("Period"); } } }
        [DataMember] public string Price { get { return PriceField; } set { if (!ReferenceEquals(PriceField, value)) { PriceField = value; RaisePropertyChanged("Price"); } } }
        [DataMember] public string BuyLink { get { return BuyLinkField; } set { if (!ReferenceEquals(BuyLinkField, value)) { BuyLinkField = value; RaisePropertyChanged("BuyLink"); } } }
        [DataMember] public string UpgradeLink { get { return UpgradeLinkField; } set { if (!ReferenceEquals(UpgradeLinkField, value)) { UpgradeLinkField = value; RaisePropertyChanged("UpgradeLink"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="EssentialsLinks", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class EssentialsLinks : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string AboutSoftwareLinkField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string AboutSoftwareLink { get { return AboutSoftwareLinkField; } set { if (!ReferenceEquals(AboutSoftwareLinkField, value)) { AboutSoftwareLinkField = value; RaisePropertyChanged("AboutSoftwareLink"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="RecoverySignaturesVersionInfo", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.ConsoleUIConfig")]
    public class RecoverySignaturesVersionInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string VersionField;
        /// <summary>
        /// Stays null when the message leaves it out. Equals on two nulls is true, so no event is
        /// raised.
        /// </summary>
        [OptionalField] private System.DateTime? UpdatedOnField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Version { get { return VersionField; } set { if (!ReferenceEquals(VersionField, value)) { VersionField = value; RaisePropertyChanged("Version"); } } }
        [DataMember] public System.DateTime? UpdatedOn { get { return UpdatedOnField; } set { if (!UpdatedOnField.Equals(value)) { UpdatedOnField = value; RaisePropertyChanged("UpdatedOn"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Its namespace is DeviceCompatibilityConfigurator, not ConsoleUIConfig; it has to match the
    /// service for the type to bind.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Os", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class Os : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string TitleField;
        [OptionalField] private bool RequiresRootField;
        /// <summary>
        /// This is an array of the Version class below, not System.Version.
        /// </summary>
        [OptionalField] private Version[] VersionsField;
        [OptionalField] private Manufacturer[] ManufacturersField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Title { get { return TitleField; } set { if (!ReferenceEquals(TitleField, value)) { TitleField = value; RaisePropertyChanged("Title"); } } }
        /// <summary>
        /// False when the message leaves it out.
        /// </summary>
        [DataMember] public bool RequiresRoot { get { return RequiresRootField; } set { if (!RequiresRootField.Equals(value)) { RequiresRootField = value; RaisePropertyChanged("RequiresRoot"); } } }
        [DataMember] public Version[] Versions { get { return VersionsField; } set { if (!ReferenceEquals(VersionsField, value)) { VersionsField = value; RaisePropertyChanged("Versions"); } } }
        [DataMember] public Manufacturer[] Manufacturers { get { return ManufacturersField; } set { if (!ReferenceEquals(ManufacturersField, value)) { ManufacturersField = value; RaisePropertyChanged("Manufacturers"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Inside this namespace the name Version means this class, so code here that needs
    /// System.Version must write it out in full.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Version", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class Version : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private int IdField;
        [OptionalField] private string TitleField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public int Id { get { return IdField; } set { if (!IdField.Equals(value)) { IdField = value; RaisePropertyChanged("Id"); } } }
        [DataMember] public string Title { get { return TitleField; } set { if (!ReferenceEquals(TitleField, value)) { TitleField = value; RaisePropertyChanged("Title"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Manufacturer", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class Manufacturer : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string TitleField;
        [OptionalField] private Model[] ModelsField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Title { get { return TitleField; } set { if (!ReferenceEquals(TitleField, value)) { TitleField = value; RaisePropertyChanged("Title"); } } }
        [DataMember] public Model[] Models { get { return ModelsField; } set { if (!ReferenceEquals(ModelsField, value)) { ModelsField = value; RaisePropertyChanged("Models"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// KnownType lets the serializer accept a Model or ModelNumber where a CompatibleItem is
    /// declared. Without it, a derived item in the message fails to deserialize.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="CompatibleItem", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    [KnownType(typeof(Model))]
    [KnownType(typeof(ModelNumber))]
    public class CompatibleItem : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string TitleField;
        /// <summary>
        /// Keyed by int. Replacing the dictionary raises PropertyChanged, but editing its entries
        /// does not.
        /// </summary>
        [OptionalField] private System.Collections.Generic.Dictionary<int, CompatibilityItem> CompatibilityItemsField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string Title { get { return TitleField; } set { if (!ReferenceEquals(TitleField, value)) { TitleField = value; RaisePropertyChanged("Title"); } } }
        [DataMember] public System.Collections.Generic.Dictionary<int, CompatibilityItem> CompatibilityItems { get { return CompatibilityItemsField; } set { if (!ReferenceEquals(CompatibilityItemsField, value)) { CompatibilityItemsField = value; RaisePropertyChanged("CompatibilityItems"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

    /// <summary>
    /// Inherits Title, CompatibilityItems, ExtensionData and PropertyChanged from CompatibleItem
    /// and raises events through the base's protected method.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="Model", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class Model : CompatibleItem {
        /// <summary>
        /// Sent on its own; nothing here keeps it in step with ModelNumbers.
        /// </summary>
        [OptionalField] private bool HasModelNumbersField;
        [OptionalField] private ModelNumber[] ModelNumbersField;
        [DataMember] public bool HasModelNumbers { get { return HasModelNumbersField; } set { if (!HasModelNumbersField.Equals(value)) { HasModelNumbersField = value; RaisePropertyChanged("HasModelNumbers"); } } }
        [DataMember] public ModelNumber[] ModelNumbers { get { return ModelNumbersField; } set { if (!ReferenceEquals(ModelNumbersField, value)) { ModelNumbersField = value; RaisePropertyChanged("ModelNumbers"); } } }
    }

    /// <summary>
    /// Has no members of its own. Its distinct contract name lets such items keep their type after
    /// deserialization.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="ModelNumber", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class ModelNumber : CompatibleItem {
    }

    /// <summary>
    /// Each array is null when the service leaves it out, and IsIncompatible is then false.
    /// </summary>
    [DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), Serializable]
    [DataContract(Name="CompatibilityItem", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.DeviceCompatibilityConfigurator")]
    public class CompatibilityItem : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized] private ExtensionDataObject extensionDataField;
        [OptionalField] private string[] RecoveryCompatibilitiesField;
        [OptionalField] private string[] RetrieveCompatibilitiesField;
        [OptionalField] private string[] RestoreCompatibilitiesField;
        [OptionalField] private string[] ExportCompatibilitiesField;
        [OptionalField] private bool IsIncompatibleField;
        [Browsable(false)] public ExtensionDataObject ExtensionData { get { return extensionDataField; } set { extensionDataField = value; } }
        [DataMember] public string[] RecoveryCompatibilities { get { return RecoveryCompatibilitiesField; } set { if (!ReferenceEquals(RecoveryCompatibilitiesField, value)) { RecoveryCompatibilitiesField = value; RaisePropertyChanged("RecoveryCompatibilities"); } } }
        [DataMember] public string[] RetrieveCompatibilities { get { return RetrieveCompatibilitiesField; } set { if (!ReferenceEquals(RetrieveCompatibilitiesField, value)) { RetrieveCompatibilitiesField = value; RaisePropertyChanged("RetrieveCompatibilities"); } } }
        [DataMember] public string[] RestoreCompatibilities { get { return RestoreCompatibilitiesField; } set { if (!ReferenceEquals(RestoreCompatibilitiesField, value)) { RestoreCompatibilitiesField = value; RaisePropertyChanged("RestoreCompatibilities"); } } }
        [DataMember] public string[] ExportCompatibilities { get { return ExportCompatibilitiesField; } set { if (!ReferenceEquals(ExportCompatibilitiesField, value)) { ExportCompatibilitiesField = value; RaisePropertyChanged("ExportCompatibilities"); } } }
        [DataMember] public bool IsIncompatible { get { return IsIncompatibleField; } set { if (!IsIncompatibleField.Equals(value)) { IsIncompatibleField = value; RaisePropertyChanged("IsIncompatible"); } } }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }
}
