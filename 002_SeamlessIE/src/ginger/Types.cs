namespace SeamlessIE.ginger {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionWebService")]
    public partial class CorrectionProperties {
        
        private DictionaryLanguage dictionaryLanguageField;
        
        private bool dictionaryLanguageFieldSpecified;
        
        private bool useForLearningField;
        
        private bool useForLearningFieldSpecified;
        
        /// <remarks/>
        public DictionaryLanguage DictionaryLanguage {
            get {
                return this.dictionaryLanguageField;
            }
            set {
                this.dictionaryLanguageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DictionaryLanguageSpecified {
            get {
                return this.dictionaryLanguageFieldSpecified;
            }
            set {
                this.dictionaryLanguageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool UseForLearning {
            get {
                return this.useForLearningField;
            }
            set {
                this.useForLearningField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseForLearningSpecified {
            get {
                return this.useForLearningFieldSpecified;
            }
            set {
                this.useForLearningFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class MistakeCategory {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public partial class FeatureAnalyzer {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public partial class SuggestionAnalyzer {
    }
}
