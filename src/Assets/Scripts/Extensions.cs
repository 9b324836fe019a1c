using UnityEngine;

static class Extensions {
    public static Animator Animator(this GameObject getAnimator) {
        return getAnimator.GetComponent<Animator>();
    }
    public static TextMesh TextMesh(this GameObject getTextMesh) {
        return getTextMesh.GetComponent<TextMesh>();
    }
    public static SpriteRenderer SpriteRenderer(this GameObject getSpriteRenderer) {
        return getSpriteRenderer.GetComponent<SpriteRenderer>();
    }
    public static FloorScript FloorScript(this GameObject getFloorScript) {
        return getFloorScript.GetComponent<FloorScript>();
    }
    public static CameraFollow CameraFollow(this GameObject getCameraFollow) {
        return getCameraFollow.GetComponent<CameraFollow>();
    }
	
	public static Animator Animator(this Transform getAnimator) {
        return getAnimator.GetComponent<Animator>();
    }
    public static TextMesh TextMesh(this Transform getTextMesh) {
        return getTextMesh.GetComponent<TextMesh>();
    }
    public static SpriteRenderer SpriteRenderer(this Transform getSpriteRenderer) {
        return getSpriteRenderer.GetComponent<SpriteRenderer>();
    }
    public static FloorScript FloorScript(this Transform getFloorScript) {
        return getFloorScript.GetComponent<FloorScript>();
    }
    public static CameraFollow CameraFollow(this Transform getCameraFollow) {
        return getCameraFollow.GetComponent<CameraFollow>();
    }
} // End Extensions
