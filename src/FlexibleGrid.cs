/*
 * Lays out its child RectTransforms as a centered grid, with rows[i] cells in row i. It reruns in
 * the editor whenever an inspector value changes, and at runtime through Refresh. Children past
 * the last cell stay hidden.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FlexibleGrid : MonoBehaviour {
    public Vector2 cellSize;
    public Vector2 spaccing;
    public int[] rows;

    private void SetPosition() {
        int index = 0;

        // Center of the top row is half the grid height minus half a cell, e.g. 3 rows, cell 100,
        // spacing 10: (300 + 20) * 0.5 - 50 = 110.
        float posY = ((rows.Length * cellSize.y) + ((rows.Length - 1) * spaccing.y)) * 0.5f - cellSize.y * 0.5f;

        // Hide every child first, so any child not placed below stays hidden.
        for (int j = 0; j < transform.childCount; j++) {
            Utils.SetVisibility(transform.GetChild(j).gameObject, false);
        }

        for (int i = 0; i < rows.Length; i++ ) {
            int num = rows[i];
            // Same centering per row on x; cells then run rightward from -posX.
            float posX = ((num * cellSize.x) + ((num - 1) * spaccing.x)) * 0.5f - cellSize.x * 0.5f;
            // The index check stops placement early when there are fewer children than cells.
            for (int j = 0; j < num && index < transform.childCount; j++) {

                RectTransform rect = transform.GetChild(index).GetComponent<RectTransform>();
                rect.sizeDelta = cellSize;

                float x = -posX + j * cellSize.x + j * spaccing.x;
                float y = posY - i * cellSize.y - i * spaccing.y;

                rect.anchoredPosition = new Vector2(x, y);
                index++;

                Utils.SetVisibility(rect.gameObject, true);
            }
        }
    }

    void OnValidate () {
        SetPosition();
    }

    public void Refresh () {
        OnValidate();
    }
}
