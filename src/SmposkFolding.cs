using UnityEngine;

/// <summary>
/// One pastry of the folding mini-game: pressing within 1 unit of it and dragging 1 unit folds it.
/// </summary>
public class SmposkFolding : MonoBehaviour
{
    public bool Finsh;
    private bool Holding;
    private Vector3 PressPos;

    // Update is called once per frame
    void Update()
    {
        if (pauseManger.Paused || Finsh)
        {
            return;
        }
        Vector3 Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Pos.z = transform.position.z;
        if (Input.GetMouseButtonDown(0))
        {
            Holding = Vector3.Distance(Pos, transform.position) <= 1f;
            PressPos = Pos;
        }
        else if (Holding && Input.GetMouseButton(0) && Vector3.Distance(Pos, PressPos) >= 1f)
        {
            Finsh = true;
        }
    }
}
