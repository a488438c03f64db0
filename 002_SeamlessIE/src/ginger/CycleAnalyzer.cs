namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class CycleAnalyzer {
        
        private CandidateAnalyzer[] candidatesField;
        
        private System.Nullable<CorrectionConfidence> correctionConfidenceField;
        
        private bool correctionConfidenceFieldSpecified;
        
        private string[] cycleCorrectedSequenceField;
        
        private CorrectionCycle cycleNameField;
        
        private bool cycleNameFieldSpecified;
        
        private string[] cycleStartSequenceField;
        
        private object[] detectionIndicesField;
        
        private string detectionReasonField;
        
        private string[] detectionSentenceField;
        
        private int nextTokenEndIndexField;
        
        private bool nextTokenEndIndexFieldSpecified;
        
        private string originalSentenceField;
        
        private bool parsingEnabledField;
        
        private bool parsingEnabledFieldSpecified;
        
        private int previousTokenEndIndexField;
        
        private bool previousTokenEndIndexFieldSpecified;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public CandidateAnalyzer[] Candidates {
            get {
                return this.candidatesField;
            }
            set {
                this.candidatesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<CorrectionConfidence> CorrectionConfidence {
            get {
                return this.correctionConfidenceField;
            }
            set {
                this.correctionConfidenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CorrectionConfidenceSpecified {
            get {
                return this.correctionConfidenceFieldSpecified;
            }
            set {
                this.correctionConfidenceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] CycleCorrectedSequence {
            get {
                return this.cycleCorrectedSequenceField;
            }
            set {
                this.cycleCorrectedSequenceField = value;
            }
        }
        
        public CorrectionCycle CycleName {
            get {
                return this.cycleNameField;
            }
            set {
                this.cycleNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CycleNameSpecified {
            get {
                return this.cycleNameFieldSpecified;
            }
            set {
                this.cycleNameFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] CycleStartSequence {
            get {
                return this.cycleStartSequenceField;
            }
            set {
                this.cycleStartSequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public object[] DetectionIndices {
            get {
                return this.detectionIndicesField;
            }
            set {
                this.detectionIndicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DetectionReason {
            get {
                return this.detectionReasonField;
            }
            set {
                this.detectionReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] DetectionSentence {
            get {
                return this.detectionSentenceField;
            }
            set {
                this.detectionSentenceField = value;
            }
        }
        
        public int NextTokenEndIndex {
            get {
                return this.nextTokenEndIndexField;
            }
            set {
                this.nextTokenEndIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NextTokenEndIndexSpecified {
            get {
                return this.nextTokenEndIndexFieldSpecified;
            }
            set {
                this.nextTokenEndIndexFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OriginalSentence {
            get {
                return this.originalSentenceField;
            }
            set {
                this.originalSentenceField = value;
            }
        }
        
        public bool ParsingEnabled {
            get {
                return this.parsingEnabledField;
            }
            set {
                this.parsingEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParsingEnabledSpecified {
            get {
                return this.parsingEnabledFieldSpecified;
            }
            set {
                this.parsingEnabledFieldSpecified = value;
            }
        }
        
        public int PreviousTokenEndIndex {
            get {
                return this.previousTokenEndIndexField;
            }
            set {
                this.previousTokenEndIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreviousTokenEndIndexSpecified {
            get {
                return this.previousTokenEndIndexFieldSpecified;
            }
            set {
                this.previousTokenEndIndexFieldSpecified = value;
            }
        }
    }
}
