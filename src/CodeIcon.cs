/*
 * Shows one card icon as its number in the attached Text, or as blank text for -1, and keeps the
 * value in index for comparing cards.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeIcon : MonoBehaviour
{
    private Text iconText;
    public int index;

    private void Awake() {
        iconText = GetComponent<Text>();
    }

    public void SetIcon(int _icon) {
        index = _icon;

        // 0, 1, 2
        // -1 = empty
        if (_icon == -1) {
            iconText.text = string.Empty;
        }
        else {
            iconText.text = _icon.ToString();
        }
    }
}
