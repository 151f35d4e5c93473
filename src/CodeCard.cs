using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card of four icon slots, used both as a grid choice and as a clue card.
/// </summary>
public class CodeCard : MonoBehaviour
{
    // four icons on the card
    public CodeIcon[] icons;

    private Button btn;
    private int cardIndex;

    private GridController parentController;

    private void Awake() {
        btn = GetComponent<Button> ();
        // Icons are taken in child order, so the prefab's child order fixes which position each
        // value fills.
        icons = GetComponentsInChildren<CodeIcon>();
    }

    // per-Instantiate
    public void PopulateCard(int[] _iconTypes, int _cardIndex, GridController _controller) {
        for (int i = 0; i < _iconTypes.Length; i++) {
            icons[i].SetIcon(_iconTypes[i]);
        }

        cardIndex = _cardIndex;
        parentController = _controller;
        SetButton();

    }

    private void SetButton() {
        // When the controller is null, as on clue cards, the card gets no listener and a click
        // does nothing.
        if (parentController != null) {
            btn.onClick.AddListener(() => parentController.ValidateCard(cardIndex, this));
        }
    }

}
