namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class NGramContextFitAnalysis {
        
        private System.Nullable<double> contextFitField;
        
        private bool contextFitFieldSpecified;
        
        private double expectedFrequencyField;
        
        private bool expectedFrequencyFieldSpecified;
        
        private double frequencyField;
        
        private bool frequencyFieldSpecified;
        
        private string nGramField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> ContextFit {
            get {
                return this.contextFitField;
            }
            set {
                this.contextFitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextFitSpecified {
            get {
                return this.contextFitFieldSpecified;
            }
            set {
                this.contextFitFieldSpecified = value;
            }
        }
        
        public double ExpectedFrequency {
            get {
                return this.expectedFrequencyField;
            }
            set {
                this.expectedFrequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedFrequencySpecified {
            get {
                return this.expectedFrequencyFieldSpecified;
            }
            set {
                this.expectedFrequencyFieldSpecified = value;
            }
        }
        
        public double Frequency {
            get {
                return this.frequencyField;
            }
            set {
                this.frequencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FrequencySpecified {
            get {
                return this.frequencyFieldSpecified;
            }
            set {
                this.frequencyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NGram {
            get {
                return this.nGramField;
            }
            set {
                this.nGramField = value;
            }
        }
    }
}
