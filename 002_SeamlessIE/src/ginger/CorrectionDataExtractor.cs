namespace SeamlessIE.ginger {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public partial class SentenceAnalyzer {
        
        private ContextFitCalculationAnalysis[] contextFitCalculationAnalysesField;
        
        private object correctionResultsToClientField;
        
        private int sentenceStartIndexField;
        
        private bool sentenceStartIndexFieldSpecified;
        
        private object[] sequencesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public ContextFitCalculationAnalysis[] ContextFitCalculationAnalyses {
            get {
                return this.contextFitCalculationAnalysesField;
            }
            set {
                this.contextFitCalculationAnalysesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(IsNullable=true)]
        public object CorrectionResultsToClient {
            get {
                return this.correctionResultsToClientField;
            }
            set {
                this.correctionResultsToClientField = value;
            }
        }
        
        /// <remarks/>
        public int SentenceStartIndex {
            get {
                return this.sentenceStartIndexField;
            }
            set {
                this.sentenceStartIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SentenceStartIndexSpecified {
            get {
                return this.sentenceStartIndexFieldSpecified;
            }
            set {
                this.sentenceStartIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public object[] Sequences {
            get {
                return this.sequencesField;
            }
            set {
                this.sequencesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionWebService")]
    public partial class CheckWordResult {
        
        private bool isCorrectField;
        
        private bool isCorrectFieldSpecified;
        
        /// <remarks/>
        public bool IsCorrect {
            get {
                return this.isCorrectField;
            }
            set {
                this.isCorrectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCorrectSpecified {
            get {
                return this.isCorrectFieldSpecified;
            }
            set {
                this.isCorrectFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionWebService")]
    public partial class SentenceCorrectionResult {
        
        private Correction[] correctionsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
        public Correction[] Corrections {
            get {
                return this.correctionsField;
            }
            set {
                this.correctionsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class Correction {
        
        private Confidence confidenceField;
        
        private bool confidenceFieldSpecified;
        
        private CorrectionType correctionTypeField;
        
        private bool correctionTypeFieldSpecified;
        
        private System.Nullable<bool> isRevertedField;
        
        private bool isRevertedFieldSpecified;
        
        private CorrectionLearningCategory[] learningCategoriesField;
        
        private MistakeCategory[] mistakeCategoriesField;
        
        private string mistakeTextField;
        
        private int mistakeTextFromIndexField;
        
        private bool mistakeTextFromIndexFieldSpecified;
        
        private int mistakeTextToIndexField;
        
        private bool mistakeTextToIndexFieldSpecified;
        
        private MistakeWordInfo[] mistakeWordInfosField;
        
        private System.Nullable<int> placeInTimeField;
        
        private bool placeInTimeFieldSpecified;
        
        private Suggestion[] suggestionsField;
        
        private UIRecommendations uIRecommendationsField;
        
        private bool visibleField;
        
        private bool visibleFieldSpecified;
        
        /// <remarks/>
        public Confidence Confidence {
            get {
                return this.confidenceField;
            }
            set {
                this.confidenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfidenceSpecified {
            get {
                return this.confidenceFieldSpecified;
            }
            set {
                this.confidenceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CorrectionType CorrectionType {
            get {
                return this.correctionTypeField;
            }
            set {
                this.correctionTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CorrectionTypeSpecified {
            get {
                return this.correctionTypeFieldSpecified;
            }
            set {
                this.correctionTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsReverted {
            get {
                return this.isRevertedField;
            }
            set {
                this.isRevertedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsRevertedSpecified {
            get {
                return this.isRevertedFieldSpecified;
            }
            set {
                this.isRevertedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public CorrectionLearningCategory[] LearningCategories {
            get {
                return this.learningCategoriesField;
            }
            set {
                this.learningCategoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public MistakeCategory[] MistakeCategories {
            get {
                return this.mistakeCategoriesField;
            }
            set {
                this.mistakeCategoriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MistakeText {
            get {
                return this.mistakeTextField;
            }
            set {
                this.mistakeTextField = value;
            }
        }
        
        /// <remarks/>
        public int MistakeTextFromIndex {
            get {
                return this.mistakeTextFromIndexField;
            }
            set {
                this.mistakeTextFromIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MistakeTextFromIndexSpecified {
            get {
                return this.mistakeTextFromIndexFieldSpecified;
            }
            set {
                this.mistakeTextFromIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int MistakeTextToIndex {
            get {
                return this.mistakeTextToIndexField;
            }
            set {
                this.mistakeTextToIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MistakeTextToIndexSpecified {
            get {
                return this.mistakeTextToIndexFieldSpecified;
            }
            set {
                this.mistakeTextToIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public MistakeWordInfo[] MistakeWordInfos {
            get {
                return this.mistakeWordInfosField;
            }
            set {
                this.mistakeWordInfosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> PlaceInTime {
            get {
                return this.placeInTimeField;
            }
            set {
                this.placeInTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlaceInTimeSpecified {
            get {
                return this.placeInTimeFieldSpecified;
            }
            set {
                this.placeInTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public Suggestion[] Suggestions {
            get {
                return this.suggestionsField;
            }
            set {
                this.suggestionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UIRecommendations UIRecommendations {
            get {
                return this.uIRecommendationsField;
            }
            set {
                this.uIRecommendationsField = value;
            }
        }
        
        /// <remarks/>
        public bool Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VisibleSpecified {
            get {
                return this.visibleFieldSpecified;
            }
            set {
                this.visibleFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class CorrectionLearningCategory {
        
        private string categoryDisplayNameField;
        
        private int categoryIdField;
        
        private bool categoryIdFieldSpecified;
        
        private string categoryNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CategoryDisplayName {
            get {
                return this.categoryDisplayNameField;
            }
            set {
                this.categoryDisplayNameField = value;
            }
        }
        
        /// <remarks/>
        public int CategoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CategoryIdSpecified {
            get {
                return this.categoryIdFieldSpecified;
            }
            set {
                this.categoryIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CategoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MistakeWordInfo))]
    public partial class WordInfo {
        
        private string definitionField;
        
        private string exampleField;
        
        private UIWordRecommendations wordRecommendationsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Definition {
            get {
                return this.definitionField;
            }
            set {
                this.definitionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Example {
            get {
                return this.exampleField;
            }
            set {
                this.exampleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UIWordRecommendations WordRecommendations {
            get {
                return this.wordRecommendationsField;
            }
            set {
                this.wordRecommendationsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class MistakeWordInfo : WordInfo {
        
        private bool canAddToPersonalDictionaryField;
        
        private bool canAddToPersonalDictionaryFieldSpecified;
        
        private int fromIndexField;
        
        private bool fromIndexFieldSpecified;
        
        private int toIndexField;
        
        private bool toIndexFieldSpecified;
        
        private string wordField;
        
        /// <remarks/>
        public bool CanAddToPersonalDictionary {
            get {
                return this.canAddToPersonalDictionaryField;
            }
            set {
                this.canAddToPersonalDictionaryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CanAddToPersonalDictionarySpecified {
            get {
                return this.canAddToPersonalDictionaryFieldSpecified;
            }
            set {
                this.canAddToPersonalDictionaryFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int FromIndex {
            get {
                return this.fromIndexField;
            }
            set {
                this.fromIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromIndexSpecified {
            get {
                return this.fromIndexFieldSpecified;
            }
            set {
                this.fromIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ToIndex {
            get {
                return this.toIndexField;
            }
            set {
                this.toIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToIndexSpecified {
            get {
                return this.toIndexFieldSpecified;
            }
            set {
                this.toIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Word {
            get {
                return this.wordField;
            }
            set {
                this.wordField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class UIWordRecommendations {
        
        private RecommendedExplanation recommendedExplanationField;
        
        private bool recommendedExplanationFieldSpecified;
        
        /// <remarks/>
        public RecommendedExplanation RecommendedExplanation {
            get {
                return this.recommendedExplanationField;
            }
            set {
                this.recommendedExplanationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecommendedExplanationSpecified {
            get {
                return this.recommendedExplanationFieldSpecified;
            }
            set {
                this.recommendedExplanationFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class Suggestion {
        
        private WordInfo suggestionInfoField;
        
        private string textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WordInfo SuggestionInfo {
            get {
                return this.suggestionInfoField;
            }
            set {
                this.suggestionInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class UIRecommendations {
        
        private bool markAsUnsureField;
        
        private bool markAsUnsureFieldSpecified;
        
        private bool replaceOriginalWithTopSuggestionField;
        
        private bool replaceOriginalWithTopSuggestionFieldSpecified;
        
        /// <remarks/>
        public bool MarkAsUnsure {
            get {
                return this.markAsUnsureField;
            }
            set {
                this.markAsUnsureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MarkAsUnsureSpecified {
            get {
                return this.markAsUnsureFieldSpecified;
            }
            set {
                this.markAsUnsureFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool ReplaceOriginalWithTopSuggestion {
            get {
                return this.replaceOriginalWithTopSuggestionField;
            }
            set {
                this.replaceOriginalWithTopSuggestionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplaceOriginalWithTopSuggestionSpecified {
            get {
                return this.replaceOriginalWithTopSuggestionFieldSpecified;
            }
            set {
                this.replaceOriginalWithTopSuggestionFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Utils")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WordIndices))]
    public partial class PairOfint {
        
        private int firstField;
        
        private bool firstFieldSpecified;
        
        private int secondField;
        
        private bool secondFieldSpecified;
        
        /// <remarks/>
        public int First {
            get {
                return this.firstField;
            }
            set {
                this.firstField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstSpecified {
            get {
                return this.firstFieldSpecified;
            }
            set {
                this.firstFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int Second {
            get {
                return this.secondField;
            }
            set {
                this.secondField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SecondSpecified {
            get {
                return this.secondFieldSpecified;
            }
            set {
                this.secondFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class WordIndices : PairOfint {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public partial class CorrectionAnalysis {
        
        private object correctionResultsToClientField;
        
        private long correctionTimeField;
        
        private bool correctionTimeFieldSpecified;
        
        private string ngramCausingParseTreeSplitField;
        
        private string normalizedFrequencyOfNgramCausingParseTreeSplitField;
        
        private SentenceAnalyzer[] sentencesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object CorrectionResultsToClient {
            get {
                return this.correctionResultsToClientField;
            }
            set {
                this.correctionResultsToClientField = value;
            }
        }
        
        /// <remarks/>
        public long CorrectionTime {
            get {
                return this.correctionTimeField;
            }
            set {
                this.correctionTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CorrectionTimeSpecified {
            get {
                return this.correctionTimeFieldSpecified;
            }
            set {
                this.correctionTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NgramCausingParseTreeSplit {
            get {
                return this.ngramCausingParseTreeSplitField;
            }
            set {
                this.ngramCausingParseTreeSplitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NormalizedFrequencyOfNgramCausingParseTreeSplit {
            get {
                return this.normalizedFrequencyOfNgramCausingParseTreeSplitField;
            }
            set {
                this.normalizedFrequencyOfNgramCausingParseTreeSplitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public SentenceAnalyzer[] Sentences {
            get {
                return this.sentencesField;
            }
            set {
                this.sentencesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class Sentence {
        
        private int fromIndexField;
        
        private bool fromIndexFieldSpecified;
        
        private int toIndexField;
        
        private bool toIndexFieldSpecified;
        
        /// <remarks/>
        public int FromIndex {
            get {
                return this.fromIndexField;
            }
            set {
                this.fromIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromIndexSpecified {
            get {
                return this.fromIndexFieldSpecified;
            }
            set {
                this.fromIndexFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ToIndex {
            get {
                return this.toIndexField;
            }
            set {
                this.toIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ToIndexSpecified {
            get {
                return this.toIndexFieldSpecified;
            }
            set {
                this.toIndexFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/ObjectModel.TextCorrection")]
    public partial class TextCorrection {
        
        private Correction[] correctionsField;
        
        private string originalTextField;
        
        private Sentence[] sentencesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public Correction[] Corrections {
            get {
                return this.correctionsField;
            }
            set {
                this.correctionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OriginalText {
            get {
                return this.originalTextField;
            }
            set {
                this.originalTextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArray(IsNullable=true)]
        public Sentence[] Sentences {
            get {
                return this.sentencesField;
            }
            set {
                this.sentencesField = value;
            }
        }
    }
}
