[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum FormulaFlatnessType {
  
  FormulaFlatnessMaxMinusMinDivMaxPlusMin,
  
  FormulaFlatnessMaxDivMin,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum SpotSizeParameterType {
  
  SpotSizeParameterTypeSigma,
  
  SpotSizeParameterTypeFHWM,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum FormulaSpotSizeAndShapeType {
  
  FormulaSpotSizeAndShapeGauss2D,
  
  FormulaSpotSizeAndShapeGauss1D,
}
