namespace MIMENIX.PQAResultParser.XmlSerialization
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = true)]
    public class PQAMeasurement
    {

        private System.DateTime measurementTimeStampField;

        private string commentField;

        private string executingOperatorField;

        private PQATask[] listOfTasksField;

        private string fullFileNameField;

        private string folderNameField;

        public System.DateTime MeasurementTimeStamp
        {
            get
            {
                return this.measurementTimeStampField;
            }
            set
            {
                this.measurementTimeStampField = value;
            }
        }

        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }

        public string ExecutingOperator
        {
            get
            {
                return this.executingOperatorField;
            }
            set
            {
                this.executingOperatorField = value;
            }
        }

        public PQATask[] ListOfTasks
        {
            get
            {
                return this.listOfTasksField;
            }
            set
            {
                this.listOfTasksField = value;
            }
        }

        public string FullFileName
        {
            get
            {
                return this.fullFileNameField;
            }
            set
            {
                this.fullFileNameField = value;
            }
        }

        public string FolderName
        {
            get
            {
                return this.folderNameField;
            }
            set
            {
                this.folderNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQATaskFlatness))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQATaskEnergyCheck))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQATaskSpotPosition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQATaskSpotSizeAndShape))]
    public abstract class PQATask
    {

        private float energyField;

        private bool activeField;

        private float contrastWCField;

        private float contrastWWField;

        private string fileNameField;

        private int firstSelectedFrameRangeField;

        private int imageHeightField;

        private eImageType imageTypeField;

        private int imageWidthField;

        private float dimensionXField;

        private float dimensionYField;

        private bool isInvertedField;

        private int lastSelectedFrameRangeField;

        private PQALimits limitsField;

        private string nameField;

        private string pixelUnitField;

        private string previewImageFileNameField;

        private string previewImageFileNameWithRoiField;

        private Roi2D refROIField;

        private Roi2D rOIField;

        private Roi2D[] rOISField;

        private float valueField;

        private System.Nullable<float> noiseFactor;

        private System.Nullable<int> rotationAngle;

        private System.Nullable<bool> usedMedianFilter;

        public float Energy
        {
            get
            {
                return this.energyField;
            }
            set
            {
                this.energyField = value;
            }
        }

        public System.Nullable<float> NoiseFactor
        {
            get
            {
                return this.noiseFactor;
            }
            set
            {
                this.noiseFactor = value;
            }
        }

        public System.Nullable<int> RotationAngle
        {
            get
            {
                return this.rotationAngle;
            }
            set
            {
                this.rotationAngle = value;
            }
        }

        public System.Nullable<bool> UsedMedianFilter
        {
            get
            {
                return this.usedMedianFilter;
            }
            set
            {
                this.usedMedianFilter = value;
            }
        }

        public bool Active
        {
            get
            {
                return this.activeField;
            }
            set
            {
                this.activeField = value;
            }
        }

        public float ContrastWC
        {
            get
            {
                return this.contrastWCField;
            }
            set
            {
                this.contrastWCField = value;
            }
        }

        public float ContrastWW
        {
            get
            {
                return this.contrastWWField;
            }
            set
            {
                this.contrastWWField = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        public int FirstSelectedFrameRange
        {
            get
            {
                return this.firstSelectedFrameRangeField;
            }
            set
            {
                this.firstSelectedFrameRangeField = value;
            }
        }

        public int ImageHeight
        {
            get
            {
                return this.imageHeightField;
            }
            set
            {
                this.imageHeightField = value;
            }
        }

        public eImageType ImageType
        {
            get
            {
                return this.imageTypeField;
            }
            set
            {
                this.imageTypeField = value;
            }
        }

        public int ImageWidth
        {
            get
            {
                return this.imageWidthField;
            }
            set
            {
                this.imageWidthField = value;
            }
        }

        public float DimensionX
        {
            get
            {
                return this.dimensionXField;
            }
            set
            {
                this.dimensionXField = value;
            }
        }

        public float DimensionY
        {
            get
            {
                return this.dimensionYField;
            }
            set
            {
                this.dimensionYField = value;
            }
        }

        public bool IsInverted
        {
            get
            {
                return this.isInvertedField;
            }
            set
            {
                this.isInvertedField = value;
            }
        }

        public int LastSelectedFrameRange
        {
            get
            {
                return this.lastSelectedFrameRangeField;
            }
            set
            {
                this.lastSelectedFrameRangeField = value;
            }
        }

        public PQALimits Limits
        {
            get
            {
                return this.limitsField;
            }
            set
            {
                this.limitsField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string PixelUnit
        {
            get
            {
                return this.pixelUnitField;
            }
            set
            {
                this.pixelUnitField = value;
            }
        }

        public string PreviewImageFileName
        {
            get
            {
                return this.previewImageFileNameField;
            }
            set
            {
                this.previewImageFileNameField = value;
            }
        }

        public string PreviewImageFileNameWithRoi
        {
            get
            {
                return this.previewImageFileNameWithRoiField;
            }
            set
            {
                this.previewImageFileNameWithRoiField = value;
            }
        }

        public Roi2D RefROI
        {
            get
            {
                return this.refROIField;
            }
            set
            {
                this.refROIField = value;
            }
        }

        public Roi2D ROI
        {
            get
            {
                return this.rOIField;
            }
            set
            {
                this.rOIField = value;
            }
        }

        public Roi2D[] ROIS
        {
            get
            {
                return this.rOISField;
            }
            set
            {
                this.rOISField = value;
            }
        }

        public float Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQALimitFlatness))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQALimitEnergy))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQALimitSpotPosition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PQALimitSpotSizeAndShape))]
    public abstract class PQALimits
    {

        private eLimitsResult limitsResultField;

        private eTaskType taskTypeField;

        public eLimitsResult LimitsResult
        {
            get
            {
                return this.limitsResultField;
            }
            set
            {
                this.limitsResultField = value;
            }
        }

        public eTaskType TaskType
        {
            get
            {
                return this.taskTypeField;
            }
            set
            {
                this.taskTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Point2d
    {

        private float xField;

        private float yField;

        public float x
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }

        public float y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Roi2D
    {

        private string roiColorField;

        private float penWidthField;

        private eRoiType roiTypeField;

        private Point2d minField;

        private Point2d maxField;

        public string RoiColor
        {
            get
            {
                return this.roiColorField;
            }
            set
            {
                this.roiColorField = value;
            }
        }

        public float PenWidth
        {
            get
            {
                return this.penWidthField;
            }
            set
            {
                this.penWidthField = value;
            }
        }

        public eRoiType RoiType
        {
            get
            {
                return this.roiTypeField;
            }
            set
            {
                this.roiTypeField = value;
            }
        }

        public Point2d Min
        {
            get
            {
                return this.minField;
            }
            set
            {
                this.minField = value;
            }
        }

        public Point2d Max
        {
            get
            {
                return this.maxField;
            }
            set
            {
                this.maxField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQALimitFlatness : PQALimits
    {

        private float referenceValueField;

        private float errorValueField;

        private float warningValueField;

        public float ReferenceValue
        {
            get
            {
                return this.referenceValueField;
            }
            set
            {
                this.referenceValueField = value;
            }
        }

        public float ErrorValue
        {
            get
            {
                return this.errorValueField;
            }
            set
            {
                this.errorValueField = value;
            }
        }

        public float WarningValue
        {
            get
            {
                return this.warningValueField;
            }
            set
            {
                this.warningValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQALimitEnergy : PQALimits
    {

        private float warningValueHighField;

        private float warningValueLowField;

        private float errorValueHighField;

        private float errorValueLowField;

        private float referenceValueField;

        public float WarningValueHigh
        {
            get
            {
                return this.warningValueHighField;
            }
            set
            {
                this.warningValueHighField = value;
            }
        }

        public float WarningValueLow
        {
            get
            {
                return this.warningValueLowField;
            }
            set
            {
                this.warningValueLowField = value;
            }
        }

        public float ErrorValueHigh
        {
            get
            {
                return this.errorValueHighField;
            }
            set
            {
                this.errorValueHighField = value;
            }
        }

        public float ErrorValueLow
        {
            get
            {
                return this.errorValueLowField;
            }
            set
            {
                this.errorValueLowField = value;
            }
        }

        public float ReferenceValue
        {
            get
            {
                return this.referenceValueField;
            }
            set
            {
                this.referenceValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQALimitSpotPosition : PQALimits
    {

        private float referenceValueXField;

        private float referenceValueYField;

        private float warningValueHighXField;

        private float warningValueHighYField;

        private float warningValueLowXField;

        private float warningValueLowYField;

        private float errorValueHighXField;

        private float errorValueHighYField;

        private float errorValueLowXField;

        private float errorValueLowYField;

        private eLimitsResult limitsResultXField;

        private eLimitsResult limitsResultYField;

        public float ReferenceValueX
        {
            get
            {
                return this.referenceValueXField;
            }
            set
            {
                this.referenceValueXField = value;
            }
        }

        public float ReferenceValueY
        {
            get
            {
                return this.referenceValueYField;
            }
            set
            {
                this.referenceValueYField = value;
            }
        }

        public float WarningValueHighX
        {
            get
            {
                return this.warningValueHighXField;
            }
            set
            {
                this.warningValueHighXField = value;
            }
        }

        public float WarningValueHighY
        {
            get
            {
                return this.warningValueHighYField;
            }
            set
            {
                this.warningValueHighYField = value;
            }
        }

        public float WarningValueLowX
        {
            get
            {
                return this.warningValueLowXField;
            }
            set
            {
                this.warningValueLowXField = value;
            }
        }

        public float WarningValueLowY
        {
            get
            {
                return this.warningValueLowYField;
            }
            set
            {
                this.warningValueLowYField = value;
            }
        }

        public float ErrorValueHighX
        {
            get
            {
                return this.errorValueHighXField;
            }
            set
            {
                this.errorValueHighXField = value;
            }
        }

        public float ErrorValueHighY
        {
            get
            {
                return this.errorValueHighYField;
            }
            set
            {
                this.errorValueHighYField = value;
            }
        }

        public float ErrorValueLowX
        {
            get
            {
                return this.errorValueLowXField;
            }
            set
            {
                this.errorValueLowXField = value;
            }
        }

        public float ErrorValueLowY
        {
            get
            {
                return this.errorValueLowYField;
            }
            set
            {
                this.errorValueLowYField = value;
            }
        }

        public eLimitsResult LimitsResultX
        {
            get
            {
                return this.limitsResultXField;
            }
            set
            {
                this.limitsResultXField = value;
            }
        }

        public eLimitsResult LimitsResultY
        {
            get
            {
                return this.limitsResultYField;
            }
            set
            {
                this.limitsResultYField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQALimitSpotSizeAndShape : PQALimits
    {

        private eLimitsResult limitsResultShapeField;

        private eLimitsResult limitsResultSigmaAField;

        private eLimitsResult limitsResultSigmaBField;

        private float warningShapeField;

        private float errorShapeField;

        private float referenceValueSigmaAField;

        private float referenceValueSigmaBField;

        private float errorSigmaALowField;

        private float warningSigmaALowField;

        private float errorSigmaAHighField;

        private float warningSigmaAHighField;

        private float errorSigmaBLowField;

        private float warningSigmaBLowField;

        private float errorSigmaBHighField;

        private float warningSigmaBHighField;

        public eLimitsResult LimitsResultShape
        {
            get
            {
                return this.limitsResultShapeField;
            }
            set
            {
                this.limitsResultShapeField = value;
            }
        }

        public eLimitsResult LimitsResultSigmaA
        {
            get
            {
                return this.limitsResultSigmaAField;
            }
            set
            {
                this.limitsResultSigmaAField = value;
            }
        }

        public eLimitsResult LimitsResultSigmaB
        {
            get
            {
                return this.limitsResultSigmaBField;
            }
            set
            {
                this.limitsResultSigmaBField = value;
            }
        }

        public float WarningShape
        {
            get
            {
                return this.warningShapeField;
            }
            set
            {
                this.warningShapeField = value;
            }
        }

        public float ErrorShape
        {
            get
            {
                return this.errorShapeField;
            }
            set
            {
                this.errorShapeField = value;
            }
        }

        public float ReferenceValueSigmaA
        {
            get
            {
                return this.referenceValueSigmaAField;
            }
            set
            {
                this.referenceValueSigmaAField = value;
            }
        }

        public float ReferenceValueSigmaB
        {
            get
            {
                return this.referenceValueSigmaBField;
            }
            set
            {
                this.referenceValueSigmaBField = value;
            }
        }

        public float ErrorSigmaALow
        {
            get
            {
                return this.errorSigmaALowField;
            }
            set
            {
                this.errorSigmaALowField = value;
            }
        }

        public float WarningSigmaALow
        {
            get
            {
                return this.warningSigmaALowField;
            }
            set
            {
                this.warningSigmaALowField = value;
            }
        }

        public float ErrorSigmaAHigh
        {
            get
            {
                return this.errorSigmaAHighField;
            }
            set
            {
                this.errorSigmaAHighField = value;
            }
        }

        public float WarningSigmaAHigh
        {
            get
            {
                return this.warningSigmaAHighField;
            }
            set
            {
                this.warningSigmaAHighField = value;
            }
        }

        public float ErrorSigmaBLow
        {
            get
            {
                return this.errorSigmaBLowField;
            }
            set
            {
                this.errorSigmaBLowField = value;
            }
        }

        public float WarningSigmaBLow
        {
            get
            {
                return this.warningSigmaBLowField;
            }
            set
            {
                this.warningSigmaBLowField = value;
            }
        }

        public float ErrorSigmaBHigh
        {
            get
            {
                return this.errorSigmaBHighField;
            }
            set
            {
                this.errorSigmaBHighField = value;
            }
        }

        public float WarningSigmaBHigh
        {
            get
            {
                return this.warningSigmaBHighField;
            }
            set
            {
                this.warningSigmaBHighField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQATaskFlatness : PQATask
    {

        private FormulaFlatnessType formulaField;

        private System.Nullable<float> rateFieldRegionField;

        private System.Nullable<float> rateDoseRegionField;

        public FormulaFlatnessType Formula
        {
            get
            {
                return this.formulaField;
            }
            set
            {
                this.formulaField = value;
            }
        }

        public System.Nullable<float> RateFieldRegion
        {
            get
            {
                return this.rateFieldRegionField;
            }
            set
            {
                this.rateFieldRegionField = value;
            }
        }

        public System.Nullable<float> RateDoseRegion
        {
            get
            {
                return this.rateDoseRegionField;
            }
            set
            {
                this.rateDoseRegionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQATaskEnergyCheck : PQATask
    {

        private Point2d centroidBottomField;

        private Point2d centroidTopField;

        public Point2d CentroidBottom
        {
            get
            {
                return this.centroidBottomField;
            }
            set
            {
                this.centroidBottomField = value;
            }
        }

        public Point2d CentroidTop
        {
            get
            {
                return this.centroidTopField;
            }
            set
            {
                this.centroidTopField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQATaskSpotPosition : PQATask
    {

        private Point2d centroidField;

        private Point2d referencePointField;

        private float xDistanceField;

        private float yDistanceField;

        public Point2d Centroid
        {
            get
            {
                return this.centroidField;
            }
            set
            {
                this.centroidField = value;
            }
        }

        public Point2d ReferencePoint
        {
            get
            {
                return this.referencePointField;
            }
            set
            {
                this.referencePointField = value;
            }
        }

        public float XDistance
        {
            get
            {
                return this.xDistanceField;
            }
            set
            {
                this.xDistanceField = value;
            }
        }

        public float YDistance
        {
            get
            {
                return this.yDistanceField;
            }
            set
            {
                this.yDistanceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class PQATaskSpotSizeAndShape : PQATask
    {

        private double errorField;

        private FormulaSpotSizeAndShapeType formulaField;

        private SpotSizeParameterType spotSizeParameterField;

        private Point2d ellipseCentroidField;

        private Point2d ellipsePointAField;

        private Point2d ellipsePointBField;

        private double gaussFittingAngleField;

        private float sigmaAField;

        private float sigmaBField;

        public double Error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
            }
        }

        public FormulaSpotSizeAndShapeType Formula
        {
            get
            {
                return this.formulaField;
            }
            set
            {
                this.formulaField = value;
            }
        }

        public SpotSizeParameterType SpotSizeParameter
        {
            get
            {
                return this.spotSizeParameterField;
            }
            set
            {
                this.spotSizeParameterField = value;
            }
        }

        public Point2d EllipseCentroid
        {
            get
            {
                return this.ellipseCentroidField;
            }
            set
            {
                this.ellipseCentroidField = value;
            }
        }

        public Point2d EllipsePointA
        {
            get
            {
                return this.ellipsePointAField;
            }
            set
            {
                this.ellipsePointAField = value;
            }
        }

        public Point2d EllipsePointB
        {
            get
            {
                return this.ellipsePointBField;
            }
            set
            {
                this.ellipsePointBField = value;
            }
        }

        public double GaussFittingAngle
        {
            get
            {
                return this.gaussFittingAngleField;
            }
            set
            {
                this.gaussFittingAngleField = value;
            }
        }

        public float SigmaA
        {
            get
            {
                return this.sigmaAField;
            }
            set
            {
                this.sigmaAField = value;
            }
        }

        public float SigmaB
        {
            get
            {
                return this.sigmaBField;
            }
            set
            {
                this.sigmaBField = value;
            }
        }
    }
}
