namespace SeamlessIE.ginger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/CorrectionDataExtractor")]
    public class CandidateAnalyzer {
        
        private string[] candidateField;
        
        private long candidateFrequncyField;
        
        private bool candidateFrequncyFieldSpecified;
        
        private string candidateGroupVoteRuleField;
        
        private int candidateOrderPerClusterCandidatePositionField;
        
        private bool candidateOrderPerClusterCandidatePositionFieldSpecified;
        
        private string candidateQualityField;
        
        private string candidateQualityRuleField;
        
        private int candidateReturnedOrderField;
        
        private bool candidateReturnedOrderFieldSpecified;
        
        private string candidateVoteRuleField;
        
        private string candidateVotingTypeField;
        
        private int clusterCandidatePositionField;
        
        private bool clusterCandidatePositionFieldSpecified;
        
        private int clusterLengthField;
        
        private bool clusterLengthFieldSpecified;
        
        private double contextScoreField;
        
        private bool contextScoreFieldSpecified;
        
        private double contextScoreRatioField;
        
        private bool contextScoreRatioFieldSpecified;
        
        private string detailedFilterReasonField;
        
        private string expectedCorrectionCandidateField;
        
        private string featureVotingGroupRuleField;
        
        private FeatureAnalyzer[] featuresField;
        
        private string filterReasonField;
        
        private double globalScoreField;
        
        private bool globalScoreFieldSpecified;
        
        private bool isOriginalField;
        
        private bool isOriginalFieldSpecified;
        
        private string maxVotingStrongField;
        
        private string maxVotingWeakField;
        
        private string minONFField;
        
        private string minVotingStrongField;
        
        private string minVotingWeakField;
        
        private double objectionPowerField;
        
        private bool objectionPowerFieldSpecified;
        
        private double originalContextScoreField;
        
        private bool originalContextScoreFieldSpecified;
        
        private System.Nullable<double> similarityScoreField;
        
        private bool similarityScoreFieldSpecified;
        
        private double spellerDiffField;
        
        private bool spellerDiffFieldSpecified;
        
        private string spellingRankingFlowField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public string[] Candidate {
            get {
                return this.candidateField;
            }
            set {
                this.candidateField = value;
            }
        }
        
        public long CandidateFrequncy {
            get {
                return this.candidateFrequncyField;
            }
            set {
                this.candidateFrequncyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CandidateFrequncySpecified {
            get {
                return this.candidateFrequncyFieldSpecified;
            }
            set {
                this.candidateFrequncyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CandidateGroupVoteRule {
            get {
                return this.candidateGroupVoteRuleField;
            }
            set {
                this.candidateGroupVoteRuleField = value;
            }
        }
        
        public int CandidateOrderPerClusterCandidatePosition {
            get {
                return this.candidateOrderPerClusterCandidatePositionField;
            }
            set {
                this.candidateOrderPerClusterCandidatePositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CandidateOrderPerClusterCandidatePositionSpecified {
            get {
                return this.candidateOrderPerClusterCandidatePositionFieldSpecified;
            }
            set {
                this.candidateOrderPerClusterCandidatePositionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CandidateQuality {
            get {
                return this.candidateQualityField;
            }
            set {
                this.candidateQualityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CandidateQualityRule {
            get {
                return this.candidateQualityRuleField;
            }
            set {
                this.candidateQualityRuleField = value;
            }
        }
        
        public int CandidateReturnedOrder {
            get {
                return this.candidateReturnedOrderField;
            }
            set {
                this.candidateReturnedOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CandidateReturnedOrderSpecified {
            get {
                return this.candidateReturnedOrderFieldSpecified;
            }
            set {
                this.candidateReturnedOrderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CandidateVoteRule {
            get {
                return this.candidateVoteRuleField;
            }
            set {
                this.candidateVoteRuleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CandidateVotingType {
            get {
                return this.candidateVotingTypeField;
            }
            set {
                this.candidateVotingTypeField = value;
            }
        }
        
        public int ClusterCandidatePosition {
            get {
                return this.clusterCandidatePositionField;
            }
            set {
                this.clusterCandidatePositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClusterCandidatePositionSpecified {
            get {
                return this.clusterCandidatePositionFieldSpecified;
            }
            set {
                this.clusterCandidatePositionFieldSpecified = value;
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
        
        public double ContextScore {
            get {
                return this.contextScoreField;
            }
            set {
                this.contextScoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextScoreSpecified {
            get {
                return this.contextScoreFieldSpecified;
            }
            set {
                this.contextScoreFieldSpecified = value;
            }
        }
        
        public double ContextScoreRatio {
            get {
                return this.contextScoreRatioField;
            }
            set {
                this.contextScoreRatioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ContextScoreRatioSpecified {
            get {
                return this.contextScoreRatioFieldSpecified;
            }
            set {
                this.contextScoreRatioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DetailedFilterReason {
            get {
                return this.detailedFilterReasonField;
            }
            set {
                this.detailedFilterReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ExpectedCorrectionCandidate {
            get {
                return this.expectedCorrectionCandidateField;
            }
            set {
                this.expectedCorrectionCandidateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FeatureVotingGroupRule {
            get {
                return this.featureVotingGroupRuleField;
            }
            set {
                this.featureVotingGroupRuleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public FeatureAnalyzer[] Features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FilterReason {
            get {
                return this.filterReasonField;
            }
            set {
                this.filterReasonField = value;
            }
        }
        
        public double GlobalScore {
            get {
                return this.globalScoreField;
            }
            set {
                this.globalScoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GlobalScoreSpecified {
            get {
                return this.globalScoreFieldSpecified;
            }
            set {
                this.globalScoreFieldSpecified = value;
            }
        }
        
        public bool IsOriginal {
            get {
                return this.isOriginalField;
            }
            set {
                this.isOriginalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsOriginalSpecified {
            get {
                return this.isOriginalFieldSpecified;
            }
            set {
                this.isOriginalFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MaxVotingStrong {
            get {
                return this.maxVotingStrongField;
            }
            set {
                this.maxVotingStrongField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MaxVotingWeak {
            get {
                return this.maxVotingWeakField;
            }
            set {
                this.maxVotingWeakField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MinONF {
            get {
                return this.minONFField;
            }
            set {
                this.minONFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MinVotingStrong {
            get {
                return this.minVotingStrongField;
            }
            set {
                this.minVotingStrongField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MinVotingWeak {
            get {
                return this.minVotingWeakField;
            }
            set {
                this.minVotingWeakField = value;
            }
        }
        
        public double ObjectionPower {
            get {
                return this.objectionPowerField;
            }
            set {
                this.objectionPowerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObjectionPowerSpecified {
            get {
                return this.objectionPowerFieldSpecified;
            }
            set {
                this.objectionPowerFieldSpecified = value;
            }
        }
        
        public double OriginalContextScore {
            get {
                return this.originalContextScoreField;
            }
            set {
                this.originalContextScoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OriginalContextScoreSpecified {
            get {
                return this.originalContextScoreFieldSpecified;
            }
            set {
                this.originalContextScoreFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<double> SimilarityScore {
            get {
                return this.similarityScoreField;
            }
            set {
                this.similarityScoreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SimilarityScoreSpecified {
            get {
                return this.similarityScoreFieldSpecified;
            }
            set {
                this.similarityScoreFieldSpecified = value;
            }
        }
        
        public double SpellerDiff {
            get {
                return this.spellerDiffField;
            }
            set {
                this.spellerDiffField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpellerDiffSpecified {
            get {
                return this.spellerDiffFieldSpecified;
            }
            set {
                this.spellerDiffFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SpellingRankingFlow {
            get {
                return this.spellingRankingFlowField;
            }
            set {
                this.spellingRankingFlowField = value;
            }
        }
    }
}
