namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class SingleTokenContextFitCalculationAnalysis {
        
        private NGramContextFitAnalysis[] nGramContextFitAnalysesField;
        
        private string wordField;
        
        private System.Nullable<double> wordContextFitScoreField;
        
        private bool wordContextFitScoreFieldSpecified;
        
        private int wordEndIndexField;
        
        private bool wordEndIndexFieldSpecified;
        
        private int wordStartIndexField;
        
        private bool wordStartIndexFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public NGramContextFitAnalysis[] NGramContextFitAnalyses {
            get {
                return this.nGramContextFitAnalysesField;
            }
            set {
                this.nGramContextFitAnalysesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Word {
            get {
                return this.wordField;
            }
            set {
                this.wordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> WordContextFitScore {
            get {
                return this.wordContextFitScoreField;
            }
            set {
                this.wordContextFitScoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WordContextFitScoreSpecified {
            get {
                return this.wordContextFitScoreFieldSpecified;
            }
            set {
                this.wordContextFitScoreFieldSpecified = value;
            }
        }
        
        public int WordEndIndex {
            get {
                return this.wordEndIndexField;
            }
            set {
                this.wordEndIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WordEndIndexSpecified {
            get {
                return this.wordEndIndexFieldSpecified;
            }
            set {
                this.wordEndIndexFieldSpecified = value;
            }
        }
        
        public int WordStartIndex {
            get {
                return this.wordStartIndexField;
            }
            set {
                this.wordStartIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WordStartIndexSpecified {
            get {
                return this.wordStartIndexFieldSpecified;
            }
            set {
                this.wordStartIndexFieldSpecified = value;
            }
        }
    }
}
