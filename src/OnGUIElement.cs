using UnityEngine;

/// <summary>
/// Base for immediate-mode screen elements. The rect is stored by Master2D under elementId, so
/// every read and write goes through that lookup and elementId must be set before any position
/// call.
/// </summary>
public class OnGUIElement : MonoBehaviour {
	public string elementId;

	public float rotation;
	public int guiDepth = -1;

	public float alpha = 1;
	public float scale = 1;

	/// <summary>
	/// Gets or sets the rect of the element.
	/// </summary>
	/// <value>The rect.</value>
	public Rect rect {
		get {
			// Each access queries Master2D again, so code that reads rect several times in one
			// method gets whatever is current at that moment.
			return Master2D.Rectangle(elementId);
		}
		set {
			Master2D.SetRectangle(elementId, value);
		}
	}
	
	/// <summary>
	/// Gets the element's rectangle x coordinate.
	/// </summary>
	/// <value>The x.</value>
	public float x{
		get{return rect.x;}
		// The setter is empty, so assigning x from inside this class does nothing; use SetPosition
		// to move the element.
		private set{}
	}

	/// <summary>
	/// Gets the element's rectangle y coordinate.
	/// </summary>
	/// <value>The y.</value>
	public float y{
		get{return rect.y;}
		private set{}
	}

	/// <summary>
	/// Gets the element's position.
	/// </summary>	
	/// <value>The position.</value>
	public Vector2 position {
		get { 
			return new Vector2(rect.x,rect.y);
		}
	}

	public void SetPosition(Vector2 position) {
		// Rect is a struct: it is copied, changed and written back, because changing the returned
		// value alone would not reach Master2D.
		Rect r = this.rect;
		r.x = position.x;
		r.y = position.y;
		this.rect = r;
	}
	
	public void SetPosition(float x, float y) {
		Rect r = this.rect;
		r.x = x;
		r.y = y;
		this.rect = r;
	}
	
	public void SetCenter(Vector2 center) {
		Rect r = this.rect;
		// Setting the center keeps the width and height and moves x and y; for example a 100x40
		// rect centred at (200,100) gets x=150, y=80.
		r.center = center;
		this.rect = r;
	}
	
	public Rect GetRect(){
		return rect;
	}

	/// <summary>
	/// Sets the element's position so it maintains the given relative postion on the screen.
	/// </summary>
	/// <param name="relativePostion">Relative postion.</param>
	public void SetRelativePosition(Vector2 relativePostion) {
		Rect r = this.rect;
		// Relative values are fractions of the screen, so (0.5, 0.25) on a 1920x1080 screen puts
		// the top-left corner at (960, 270).
		r.x = Screen.width * relativePostion.x;
		r.y = Screen.height * relativePostion.y;
		this.rect = r;
	}
	
	public void SetRelativeCenter(Vector2 relativeCenter) {
		Rect r = this.rect;
		r.center = new Vector2(Screen.width * relativeCenter.x, Screen.height * relativeCenter.y);
		this.rect = r;
	}
	
	public void SetYOnScreenHeightCenter() {
		Rect r = this.rect;
		r.center = new Vector2(r.center.x, Screen.height / 2f);
		this.rect = r;
	}
	
	public void SetXOnScreenWidthCenter() {
		Rect r = this.rect;
		r.center = new Vector2(Screen.width / 2f, r.center.y);
		this.rect = r;
	}
	
	public void CenterOnScreen() {
		SetRelativeCenter(new Vector2(.5f,.5f));
	}

	/// <summary>
	/// Gets the element's relative x coordinate.
	/// </summary>
	/// <returns>The relative x.</returns>
	public float GetRelativeX() {
		// Divides by the current screen size, so the result changes when the resolution changes
		// even though the pixel rect stays the same.
		return rect.x / Screen.width;
	}
	
	/// <summary>
	/// Gets the element's relative y coordinate.
	/// </summary>
	/// <returns>The relative y.</returns>
	public float GetRelativeY() {
		return rect.y / Screen.height;
	}
	/// <summary>
	/// Move the element to the given position.
	/// </summary>
	/// <param name="position">Target position.</param>
	/// <param name="duration">Duration of the animation.</param>
	public Coroutine AnimatePosTo(Vector2 position, float duration, EasingType easingType) {
		// Stops the stored running move so that a new move replaces it instead of both fighting
		// over the position.
		return Replace(ref posRoutine, DoAnimatePosTo(position, duration, easingType));
	}

	private Coroutine posRoutine;

	private Coroutine Replace(ref Coroutine running, System.Collections.IEnumerator routine) {
		if(running != null) StopCoroutine(running);
		running = StartCoroutine(routine);
		return running;
	}
	
	private System.Collections.IEnumerator DoAnimatePosTo(Vector2 position, float duration, EasingType easingType){
		// The start point is captured once, so the tween runs from where the element was when the
		// call was made, even if something else moves it later.
		Vector2 initPos = new Vector2(rect.x, rect.y);
		Timer t = new Timer(duration);
		while(t){
			// Progress is eased before the lerp; with linear easing and progress 0.5 the element
			// is halfway between the start and the target.
			SetPosition(Vector2.Lerp(initPos, position, EaseValue(easingType, t.progress)));
			yield return null;
		}
		// After the loop the exact target is set, because the last eased frame can stop just short
		// of it.
		SetPosition(position);
	}
	
	/// <summary>
	/// Sets the center to the given position.
	/// </summary>
	/// <returns>Coroutine.</returns>
	/// <param name="position">Position.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine AnimateCenterTo(Vector2 position, float duration, EasingType easingType) {
		return Replace(ref centerRoutine, DoAnimateCenterTo(position, duration, easingType));
	}

	private Coroutine centerRoutine;
	
	private System.Collections.IEnumerator DoAnimateCenterTo(Vector2 position, float duration, EasingType easingType){
		Vector2 initPos = rect.center;
		Timer t = new Timer(duration);
		while(t){
			SetCenter(Vector2.Lerp(initPos, position, EaseValue(easingType, t.progress)));
			yield return null;
		}
		SetCenter(position);
	}

	/// <summary>
	/// Set the relative postion of the element.
	/// See: SetRelativePosition
	/// </summary>
	/// <returns>The relative pos.</returns>
	/// <param name="position">Position.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine AnimateToRelativePos(Vector2 position, float duration, EasingType easingType) {
		return Replace(ref relativePosRoutine, DoAnimateToRelativePos(position, duration, easingType));
	}

	private Coroutine relativePosRoutine;

	private System.Collections.IEnumerator DoAnimateToRelativePos(Vector2 position, float duration, EasingType easingType){
		// Interpolates in screen fractions, not pixels, so a resolution change during the tween
		// keeps the path proportional to the screen.
		Vector2 initPos = new Vector2(rect.x / Screen.width, rect.y / Screen.height);
		Timer t = new Timer(duration);
		while(t){
			SetRelativePosition(Vector2.Lerp(initPos, position, EaseValue(easingType, t.progress)));
			yield return null;
		}
		SetRelativePosition(position);
	}

	/// <summary>
	/// Animates the center relative position.
	/// See: SetRelativeCenter
	/// </summary>
	/// <returns>The center to relative position.</returns>
	/// <param name="position">Position.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine AnimateCenterToRelativePos(Vector2 position, float duration, EasingType easingType) {
		return Replace(ref relativeCenterRoutine, DoAnimateCenterToRelativePos(position, duration, easingType));
	}

	private Coroutine relativeCenterRoutine;

	private System.Collections.IEnumerator DoAnimateCenterToRelativePos(Vector2 position, float duration, EasingType easingType){
		Vector2 initPos = new Vector2(rect.center.x / Screen.width, rect.center.y / Screen.height);
		Timer t = new Timer(duration);
		while(t){
			SetRelativeCenter(Vector2.Lerp(initPos, position, EaseValue(easingType, t.progress)));
			yield return null;
		}
		SetRelativeCenter(position);
	}

	/// <summary>
	/// Change the alpha of the element to the given "toAlpha".
	/// </summary>
	/// <returns>The alpha.</returns>
	/// <param name="toAlpha">To alpha.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine FadeAlpha(float toAlpha, float duration, EasingType easingType) {
		StopCoroutine("DoFadeAlpha");
		return StartCoroutine(DoFadeAlpha(toAlpha, duration, easingType));
	}
	
	private System.Collections.IEnumerator DoFadeAlpha(float toAlpha, float duration, EasingType easingType){
		float initAlpha = alpha;
		Timer t = new Timer(duration);
		while(t){
			// Alpha is only stored here; the subclass Draw methods apply it to GUI.color each
			// frame.
			alpha = Mathf.Lerp(initAlpha, toAlpha, EaseValue(easingType, t.progress));
			yield return null;
		}
		alpha = toAlpha;
	}
	
	/// <summary>
	/// Rotates the element to the given angle.
	/// </summary>
	/// <returns>The rotate.</returns>
	/// <param name="angle">Angle.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine Rotate(float angle, float duration, EasingType easingType) {
		return Replace(ref rotateRoutine, DoRotate(angle, duration, easingType));
	}

	private Coroutine rotateRoutine;
	
	private System.Collections.IEnumerator DoRotate(float angle, float duration, EasingType easingType){
		float initAngle = rotation;
		Timer t = new Timer(duration);
		while(t){
			// Plain lerp on degrees: going from 350 to 10 turns back through 340 degrees instead
			// of taking the short 20-degree step.
			rotation = Mathf.Lerp(initAngle, angle, EaseValue(easingType, t.progress));
			yield return null;
		}
		rotation = angle;
	}
	
	/// <summary>
	/// Ease the value.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="type">Type.</param>
	/// <param name="value">Value.</param>
	public float EaseValue(EasingType type, float value) {
		// Linear skips the easing factory and returns the progress unchanged.
		if(type == EasingType.none)return value;
		return EasingFunction.Create(type).Ease(value);
	}

	/// <summary>
	/// Change the size of the element.
	/// </summary>
	/// <param name="width">Width.</param>
	/// <param name="height">Height.</param>
	/// <param name="duration">Duration.</param>
	public Coroutine AnimateDimensions(float width, float height, float duration, EasingType easingType) {
		return Replace(ref dimensionsRoutine, DoAnimateDimensions(width, height, duration, easingType));
	}

	private Coroutine dimensionsRoutine;

	private System.Collections.IEnumerator DoAnimateDimensions(float width, float height, float duration, EasingType easingType) {
		float initW = rect.width;
		float initH = rect.height;
		Timer t = new Timer(duration);
		// The rect is copied once, so position changes made by other tweens while this one runs
		// are overwritten by this stale x and y.
		Rect r = rect;
		while(t){
			r.width = Mathf.Lerp(initW, width, EaseValue(easingType, t.progress));
			r.height = Mathf.Lerp(initH, height, EaseValue(easingType, t.progress));
			rect = r;
			yield return null;
		}
		r.width = width;
		r.height = height;
		rect = r;
	}
	

	/// <summary>
	/// Draw this element.
	/// </summary>
	public virtual void Draw () {}
}
