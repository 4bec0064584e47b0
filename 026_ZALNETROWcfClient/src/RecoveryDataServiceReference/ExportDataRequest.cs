namespace ZALNETRO.WcfClient.RecoveryDataServiceReference {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportDataRequest", Namespace="http://schemas.datacontract.org/2004/07/ZALNETRO.WcfServiceLibrary.Models.Reque" +
        "sts.Export")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportWithAdditionalDataRequest))]
    public class ExportDataRequest : ZALNETRO.WcfClient.RecoveryDataServiceReference.ExportRequestBase {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long[] DataIdsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ZALNETRO.Enums.ExportFormatType ExportTypeField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long[] DataIds {
            get {
                return this.DataIdsField;
            }
            set {
                if ((object.ReferenceEquals(this.DataIdsField, value) != true)) {
                    this.DataIdsField = value;
                    this.RaisePropertyChanged("DataIds");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ZALNETRO.Enums.ExportFormatType ExportType {
            get {
                return this.ExportTypeField;
            }
            set {
                if ((this.ExportTypeField.Equals(value) != true)) {
                    this.ExportTypeField = value;
                    this.RaisePropertyChanged("ExportType");
                }
            }
        }
    }
}
