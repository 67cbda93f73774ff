/*
 * Holds a min, sweet and max range per range type, looked up through a dictionary built from the
 * inspector list on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RangeDefinitions : MonoBehaviour {
    public enum RangeDefinitionType {
        move,
        melee,   
        rifle,
        guard,
        safeDistance
    }
    
    [Serializable]
    public class RangeDefinition {
        public RangeDefinitionType rangeType;
        public float minRange;
        public float sweetRange;
        public float maxRange;
    }

    public List<RangeDefinition> rangeDefinitions;
    private Dictionary<RangeDefinitionType, RangeDefinition> _rangeDict;
    private Dictionary<RangeDefinitionType, RangeDefinition> rangeDict {
        get {
            // Built once, so list edits after the first lookup are not seen; a type listed twice
            // makes Add throw.
            if(_rangeDict == null){
                _rangeDict = new Dictionary<RangeDefinitionType, RangeDefinition>();
                foreach (var range in rangeDefinitions) {
                    _rangeDict.Add(range.rangeType, range);
                }
            }
            return _rangeDict;
        }
    }

    public RangeDefinition GetRangeDefinition(RangeDefinitionType rangeDefinitionType){
        // Returns null for a type with no definition.
        if(!rangeDict.ContainsKey(rangeDefinitionType))
            return null;

        return rangeDict[rangeDefinitionType];
    }
}
