/*
 * Types out a randomly picked text letter by letter, then holds it, flickers and starts over with
 * a new pick. Start turns every TextAsset into a string and starts the cycle. TypeWriter grows
 * displayText, which OnGUI draws, and when it stops it calls Flash. Flash's coroutine ends by
 * calling StartTypeWriter, so each cycle starts the next. The draw flag only dims the text during
 * the flicker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CodeWindow : MonoBehaviour, IFadable {
    private const int LINES = 20;
    private const float TIME_PER_LETTER = 0.1f;

    public TextAsset[] textAssets;
    private List <string> texts;
    private string displayText;
    private string fullText;

    private GUIStyle textStyle;
    private float _alpha;
    private bool draw;

    public float alpha {
        get { return _alpha; }
        set { _alpha = value; }
    }

    private void Start () {
        texts = new List <string>(textAssets.Length);
        for (int i = 0; i < textAssets.Length; i++) {
            texts.Add(textAssets[i].text);
        }

        textStyle = Hierarchy.GetComponentWithTag <GUIStyleList>().lookup["CodeText"].guiStyle;
        StartTypeWriter();
    }

    private void StartTypeWriter() {
        fullText = texts.PickRandom();
        draw = true;
        displayText = string.Empty;
        // Each restart begins a fresh coroutine with its own line and letter counters.
        StartCoroutine(TypeWriter());
    }

    private IEnumerator TypeWriter() {
        float timeStamp = Time.time;
        int lines = 0;
        int count = 0;
        while (true) {
            yield return null;

            float timePassed = Time.time - timeStamp;
            // Letters come from the time since the last typed letter, and the stamp moves forward
            // by the letters typed, so typing keeps a steady pace.
            int letters = Mathf.FloorToInt(timePassed / TIME_PER_LETTER);
            timeStamp += letters * TIME_PER_LETTER;

            for (int i = 0; i < letters; i++) {
                count++;

                // A line is counted when the cursor lands on a newline or has passed the end of
                // the text; past the end every further letter counts a line. The cycle stops on
                // the count that exceeds LINES, that is the 21st.
                if (count >= fullText.Length || fullText[count] == '\n') {
                    if (++lines > LINES) {
                        // count can run past the text's end, so the length is clamped.
                        displayText = fullText.Substring(0, Mathf.Min(count, fullText.Length));

                        Flash();

                        yield break;
                    }
                }
            }

            displayText = fullText.Substring(0, Mathf.Min(count, fullText.Length));
        }
    }

    private void Flash() {
        StartCoroutine(DoFlash());
    }

    private IEnumerator DoFlash() {
        // Each entry first dims for 0.05 s; a 1 then shows the text for 0.1 s, a 0 moves on still
        // dimmed. The list ends on 1, so the text is undimmed before the restart.
        int[] flashes = new [] { 1, 1, 0, 0, 0, 1 };

        // The finished text stays on screen for 3 s before flickering.
        yield return new WaitForSeconds(3);

        for (int i = 0; i < flashes.Length; i++) {
            draw = false;
            yield return new WaitForSeconds(0.05f);

            if (flashes[i] == 0) continue;

            draw = true;
            yield return new WaitForSeconds(TIME_PER_LETTER);
        }

        StartTypeWriter();
    }

    private void OnGUI() {
        if (alpha == 0) return;
        // While draw is false the text is shown at 75% of the fade alpha, not hidden.
        GUI.color = new Color(1f, 1f, 1f, alpha * (draw ? 1f : 0.75f));

        TextUtils.Label(Master2D.Rectangle("CODE_WINDOW"), displayText, textStyle);
    }
}
