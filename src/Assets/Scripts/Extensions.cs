/*
 * Provides GetComponent shortcuts for GameObject and Transform, plus TextMesh helpers.
 * AdjustFontSize fits text to a box that is remembered per TextMesh. SplitIntoRows wraps text into
 * rows of at most 22 characters.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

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

    /// <summary>
    /// Holds the box each TextMesh had on its first AdjustFontSize call: x is the width, y is the
    /// height and z is the original character size.
    /// </summary>
    static Dictionary<TextMesh, Vector3> fontBoxes = new Dictionary<TextMesh, Vector3>();
    const int rowLength = 22;

    /// <summary>
    /// Tags like &lt;b&gt; are removed first so they don't count toward row length. Example: the
    /// first text has 10 characters at size 0.1, so box.x is 1.0; a later 20-character row yields
    /// 0.05. The Max with 1 avoids division by zero when the text is empty.
    /// </summary>
    public static void AdjustFontSize(this TextMesh textMesh, bool fitRows = false, bool shrink = true, bool grow = false) {
        string[] rows = Regex.Replace(textMesh.text, "<[^>]*>", "").Split('\n');
        float longestRow = Mathf.Max(1, rows.Max(row => row.Length));
        if (!fontBoxes.ContainsKey(textMesh)) {
            fontBoxes[textMesh] = new Vector3(longestRow * textMesh.characterSize, rows.Length * textMesh.characterSize, textMesh.characterSize);
        }
        Vector3 box = fontBoxes[textMesh];
        float size = Mathf.Min(box.z, box.x / longestRow);
        if (fitRows) {
            size = Mathf.Min(size, box.y / rows.Length);
        }
        // By default the size only shrinks, so text never grows back after shrinking unless grow
        // is true.
        if ((shrink && size < textMesh.characterSize) || (grow && size > textMesh.characterSize)) {
            textMesh.characterSize = size;
        }
    }

    /// <summary>
    /// Existing newlines become spaces, so the wrapping here alone sets the row breaks; a '|'
    /// marker starts a new row and stays at its front.
    /// </summary>
    public static void SplitIntoRows(this TextMesh textMesh, bool breakAtMarker) {
        string text = textMesh.text.Replace("\n", " ");
        if (breakAtMarker) {
            text = text.Replace("|", "\n|");
        }
        StringBuilder rows = new StringBuilder();
        foreach (string row in text.Split('\n')) {
            string rest = row;
            while (rest.Length > rowLength) {
                // Finds the last space at or before index 22. Example: "the quick brown fox jumps
                // over" is cut at index 19 into "the quick brown fox" and "jumps over". With no
                // usable space, the row is cut hard at 22.
                int cut = rest.LastIndexOf(' ', rowLength);
                if (cut <= 0) {
                    cut = rowLength;
                }
                rows.Append(rest.Substring(0, cut).TrimEnd()).Append('\n');
                rest = rest.Substring(cut).TrimStart();
            }
            rows.Append(rest).Append('\n');
        }
        textMesh.text = rows.ToString().TrimEnd('\n');
    }
} // End Extensions
