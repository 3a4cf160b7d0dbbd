[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum eTaskType {
  
  eTaskNone,
  
  eTaskFlatness,
  
  eTaskSpotPosition,
  
  eTaskSpotSizeAndShape,
  
  eTaskEnergyCheck,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.FlagsAttribute()]
public enum eLimitsResult {
  
  eLimitOK = 1,
  
  eLimitNONE = 2,
  
  eLimitWarning = 4,
  
  eLimitError = 8,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum eRoiType {
  
  eRoiNone,
  
  eRoiReference,
  
  eRoiTask,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
[System.SerializableAttribute()]
public enum eImageType {
  
  eNone,
  
  eHeimann,
  
  eTIFF,
  
  eDICOM,
  
  eMCC,
}
