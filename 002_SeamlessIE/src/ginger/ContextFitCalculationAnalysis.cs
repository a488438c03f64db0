namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class ContextFitCalculationAnalysis {
        
        private ContextFitCalculationSource contextFitCalculationSourceField;
        
        private bool contextFitCalculationSourceFieldSpecified;
        
        private SingleTokenContextFitCalculationAnalysis[] tokenContextFitCalculationAnalysesField;
        
        public ContextFitCalculationSource ContextFitCalculationSource {
            get {
                return this.contextFitCalculationSourceField;
            }
            set {
                this.contextFitCalculationSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextFitCalculationSourceSpecified {
            get {
                return this.contextFitCalculationSourceFieldSpecified;
            }
            set {
                this.contextFitCalculationSourceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SingleTokenContextFitCalculationAnalysis[] TokenContextFitCalculationAnalyses {
            get {
                return this.tokenContextFitCalculationAnalysesField;
            }
            set {
                this.tokenContextFitCalculationAnalysesField = value;
            }
        }
    }
}
