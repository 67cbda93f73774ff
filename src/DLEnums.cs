/// <summary>
/// Row-major order: value / 3 gives the row and value % 3 the column. For example, MiddleRight = 5
/// gives row 1, column 2.
/// </summary>
public enum AnchorExt {
	UpperLeft, UpperCenter, UpperRight,
	MiddleLeft, MiddleCenter, MiddleRight,
	LowerLeft, LowerCenter, LowerRight
}

public enum AspectType {
	scaleWithResolution, keepPixelSize, scaleHeight, scaleWidth, scaleHeightOnly, scaleWidthOnly, scaleSmart
}

public enum BloomScreenBlendMode {
	Screen, 
	Add
}

public enum CameraCutType {
	crossfade,
	hardcut
}

public enum EasingType {
	none,
	easeIn,
	easeOut,
	easeInOut,
	easeInOutMild
}

public enum HDRBloomMode {
	Auto,
	On,
	Off,
}

#pragma warning disable 0169
public interface Handle {
	bool isValid {
		get;
	}

	float progress {
		get;
	}
}
#pragma warning restore 0169

/// <summary>
/// none is last, so default(HighlightType) is highlightGreen, not none.
/// </summary>
public enum HighlightType {
	highlightGreen,
	highlightRed,
	highlightBlue,
	none
}

public enum HitResult {
	MISS, BLOCKED, SUCCESS
}

/// <summary>
/// Implemented by A* graph nodes.
/// </summary>
public interface IAStarNode {
	System.Collections.Generic.List<IAStarNode> neighbours {
		get;
	}
	
	bool IsAccessibleFor(IAStarTraveller traveller);
	/// <summary>
	/// Takes comingFrom, so a step's cost may depend on the direction of approach.
	/// </summary>
	float DistanceTo(IAStarNode neighbour, IAStarNode comingFrom, IAStarTraveller traveller);
	/// <summary>
	/// Heuristic for A*; paths are only guaranteed shortest if it never overestimates the true
	/// cost.
	/// </summary>
	float EstimatedDistanceTo(IAStarNode goal);
}


#pragma warning disable 0169
public interface IAStarTraveller {
	int travelLayers {
		get;set;
	}
}
#pragma warning restore 0169

public interface ICameraCollisionHandler {
	void OnViewCompromised();
	
	void OnViewCleared();
}

public interface ICurve {
	float length { get; }
	UnityEngine.Vector3 Evaluate(float time);
	UnityEngine.Vector3 Derivative(float time);
	// Newton iteration to binary search for a given projected arclength
	float Reparameterize(float time, int iterations);
	UnityEngine.Vector3 MoveOverCurve(float currentTime, ref float distance, int iterations, out float time);
	UnityEngine.Vector3 ClosestPointOnCurve(UnityEngine.Vector3 v, int iterations, out float time);
	UnityEngine.Vector3 ClosestPointOnCurveBinary(UnityEngine.Vector3 v, int iterations, out float time);
	UnityEngine.Bounds Boundingbox(int iterations);
	ICurve Flipped();
}

public interface IFadable {
	float alpha {
		get;
		set;
    }
}

public interface IFlockMember
{
	UnityEngine.Vector3 position { get; }
	float influenceRange { get; }
	bool isActive { get; }
	bool removeFromFlock { get; set; }
	bool canBePushed {get; set;}
	
	void ApplyQueueForce(UnityEngine.Vector3 force);
	void ApplyRepulseForce(UnityEngine.Vector3 force);
}

public interface IFollower {
	void Follow(UnityEngine.Transform t);
	void StopFollowing();
	void PerformUpdate();
}

#pragma warning disable 0169
public interface ILODObject
{
	void SetLOD(LODMode mode);
	UnityEngine.Vector3 position { get; }
}
#pragma warning restore 0169

#pragma warning disable 0169
public interface IModifier<T> {
	T Modify(T src);
}
#pragma warning restore 0169

/// <summary>
/// Inherits travelLayers, which IsAccessibleFor receives through IAStarTraveller.
/// </summary>
public interface INavigationEntity : IAStarTraveller {
	NavigationPolygon currentPolygon { get; set; }
	NavigationMesh currentMesh { get; set; }
	NavigationMesh ownerMesh { get; set; }
	UnityEngine.Vector3 position { get; set; }
	bool isActive { get; set; }
	bool forceOnMesh { get; }
	UnityEngine.GameObject owner { get; set; }
	void OnNavMeshUpdated(NavigationPolygon polygon);
}

public interface INeurostat {
	void ResetMultiplier();
	void SetMultiplier(float multiplier);
}

public interface IRangeEntity {
	UnityEngine.Vector3 position { get; }
	float range { get; }
	
	/// <summary>
	/// Enter and exit calls pair up per other entity.
	/// </summary>
	void OnEnterRange(IRangeEntity other);
	void OnExitRange(IRangeEntity other);
}

public interface ISubtitleParser {
	SubBlock NextBlock();
}
