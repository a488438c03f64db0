namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class SequenceAnalyzer {
        
        private CorrectionCycle[] accumulatedCorrectionTypesField;
        
        private object[] charIndicesField;
        
        private int clusterLengthField;
        
        private bool clusterLengthFieldSpecified;
        
        private string[] correctedSequenceField;
        
        private SingleTokenContextFitCalculationAnalysis[] correctionCancellingContextFitCalculationsField;
        
        private CorrectionConfidence[] correctionConfidenceField;
        
        private CycleAnalyzer[] cyclesField;
        
        private CorrectionCycle[] cyclesWhereCorrectionsWereRevertedField;
        
        private string[] cyclesWithCorrectionsField;
        
        private bool isEmptyField;
        
        private bool isEmptyFieldSpecified;
        
        private int numOfCorrectedTokensField;
        
        private bool numOfCorrectedTokensFieldSpecified;
        
        private int[] numberOfCandidatesReturnedToClientField;
        
        private int originalSentenceIndexField;
        
        private bool originalSentenceIndexFieldSpecified;
        
        private string[] originalSentenceStringsField;
        
        private string originalSequenceField;
        
        private System.Nullable<int> priorityLevelField;
        
        private bool priorityLevelFieldSpecified;
        
        private bool returnedToClientField;
        
        private bool returnedToClientFieldSpecified;
        
        private string[] sequenceBeforeCycleField;
        
        private SuggestionAnalyzer[] suggestionsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel", IsNullable=false)]
        public CorrectionCycle[] AccumulatedCorrectionTypes {
            get {
                return this.accumulatedCorrectionTypesField;
            }
            set {
                this.accumulatedCorrectionTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public object[] CharIndices {
            get {
                return this.charIndicesField;
            }
            set {
                this.charIndicesField = value;
            }
        }
        
        public int ClusterLength {
            get {
                return this.clusterLengthField;
            }
            set {
                this.clusterLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClusterLengthSpecified {
            get {
                return this.clusterLengthFieldSpecified;
            }
            set {
                this.clusterLengthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] CorrectedSequence {
            get {
                return this.correctedSequenceField;
            }
            set {
                this.correctedSequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SingleTokenContextFitCalculationAnalysis[] CorrectionCancellingContextFitCalculations {
            get {
                return this.correctionCancellingContextFitCalculationsField;
            }
            set {
                this.correctionCancellingContextFitCalculationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel", IsNullable=false)]
        public CorrectionConfidence[] CorrectionConfidence {
            get {
                return this.correctionConfidenceField;
            }
            set {
                this.correctionConfidenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public CycleAnalyzer[] Cycles {
            get {
                return this.cyclesField;
            }
            set {
                this.cyclesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel", IsNullable=false)]
        public CorrectionCycle[] CyclesWhereCorrectionsWereReverted {
            get {
                return this.cyclesWhereCorrectionsWereRevertedField;
            }
            set {
                this.cyclesWhereCorrectionsWereRevertedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] CyclesWithCorrections {
            get {
                return this.cyclesWithCorrectionsField;
            }
            set {
                this.cyclesWithCorrectionsField = value;
            }
        }
        
        public bool IsEmpty {
            get {
                return this.isEmptyField;
            }
            set {
                this.isEmptyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEmptySpecified {
            get {
                return this.isEmptyFieldSpecified;
            }
            set {
                this.isEmptyFieldSpecified = value;
            }
        }
        
        public int NumOfCorrectedTokens {
            get {
                return this.numOfCorrectedTokensField;
            }
            set {
                this.numOfCorrectedTokensField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumOfCorrectedTokensSpecified {
            get {
                return this.numOfCorrectedTokensFieldSpecified;
            }
            set {
                this.numOfCorrectedTokensFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays", IsNullable=false)]
        public int[] NumberOfCandidatesReturnedToClient {
            get {
                return this.numberOfCandidatesReturnedToClientField;
            }
            set {
                this.numberOfCandidatesReturnedToClientField = value;
            }
        }
        
        public int OriginalSentenceIndex {
            get {
                return this.originalSentenceIndexField;
            }
            set {
                this.originalSentenceIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OriginalSentenceIndexSpecified {
            get {
                return this.originalSentenceIndexFieldSpecified;
            }
            set {
                this.originalSentenceIndexFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] OriginalSentenceStrings {
            get {
                return this.originalSentenceStringsField;
            }
            set {
                this.originalSentenceStringsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OriginalSequence {
            get {
                return this.originalSequenceField;
            }
            set {
                this.originalSequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> PriorityLevel {
            get {
                return this.priorityLevelField;
            }
            set {
                this.priorityLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PriorityLevelSpecified {
            get {
                return this.priorityLevelFieldSpecified;
            }
            set {
                this.priorityLevelFieldSpecified = value;
            }
        }
        
        public bool ReturnedToClient {
            get {
                return this.returnedToClientField;
            }
            set {
                this.returnedToClientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnedToClientSpecified {
            get {
                return this.returnedToClientFieldSpecified;
            }
            set {
                this.returnedToClientFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] SequenceBeforeCycle {
            get {
                return this.sequenceBeforeCycleField;
            }
            set {
                this.sequenceBeforeCycleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public SuggestionAnalyzer[] Suggestions {
            get {
                return this.suggestionsField;
            }
            set {
                this.suggestionsField = value;
            }
        }
    }
}
