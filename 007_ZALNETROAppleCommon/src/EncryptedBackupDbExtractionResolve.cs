using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class EncryptedBackupDbExtractionResolve {
    
    private EncryptedBackupDbExtractionResolveDatatype[] datatypeField;
    
    private string versionField;
    
    [System.Xml.Serialization.XmlElementAttribute("datatype", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public EncryptedBackupDbExtractionResolveDatatype[] datatype {
        get {
            return this.datatypeField;
        }
        set {
            this.datatypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class EncryptedBackupDbExtractionResolveDatatype {
    
    private EncryptedBackupDbExtractionResolveDatatypeHash[] hashField;
    
    private EncryptedBackupDbExtractionResolveDatatypeAttachements[] attachementsField;
    
    private string nameField;
    
    [System.Xml.Serialization.XmlElementAttribute("hash", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
    public EncryptedBackupDbExtractionResolveDatatypeHash[] hash {
        get {
            return this.hashField;
        }
        set {
            this.hashField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("Attachements", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public EncryptedBackupDbExtractionResolveDatatypeAttachements[] Attachements {
        get {
            return this.attachementsField;
        }
        set {
            this.attachementsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class EncryptedBackupDbExtractionResolveDatatypeHash {
    
    private string min_verField;
    
    private string max_verField;
    
    private string valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string min_ver {
        get {
            return this.min_verField;
        }
        set {
            this.min_verField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string max_ver {
        get {
            return this.max_verField;
        }
        set {
            this.max_verField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class EncryptedBackupDbExtractionResolveDatatypeAttachements {
    
    private EncryptedBackupDbExtractionResolveDatatypeAttachementsRelativePath[] relativePathField;
    
    private string domainField;
    
    [System.Xml.Serialization.XmlElementAttribute("RelativePath", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public EncryptedBackupDbExtractionResolveDatatypeAttachementsRelativePath[] RelativePath {
        get {
            return this.relativePathField;
        }
        set {
            this.relativePathField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string domain {
        get {
            return this.domainField;
        }
        set {
            this.domainField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class EncryptedBackupDbExtractionResolveDatatypeAttachementsRelativePath {
    
    private string pathField;
    
    private string typeField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string path {
        get {
            return this.pathField;
        }
        set {
            this.pathField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class NewDataSet {
    
    private EncryptedBackupDbExtractionResolve[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("EncryptedBackupDbExtractionResolve")]
    public EncryptedBackupDbExtractionResolve[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}
