using UnityEngine;

/// <summary>
/// Keeps ShadowLabel placed at ShadowOffset from TextLabel in world space, e.g. label at (10, 20)
/// with offset (-5, -5) puts the shadow at (5, 15).
/// </summary>
public class ccTextShadow : MonoBehaviour
{
    public UILabel TextLabel;
    public UILabel ShadowLabel;
    public Vector2 ShadowOffset = new Vector2( -5f, -5f );

    private Vector2 _targetOffset;

	public void Start ()
    {
        if( this.TextLabel == null )
        {
            this.TextLabel = base.GetComponent<UILabel>();
        }

        if( this.ShadowLabel == null )
        {
            // GetComponentInChildren also searches this object itself, so it may return the text
            // label when both sit on one object.
            this.ShadowLabel = base.GetComponentInChildren<UILabel>();
        }

        this.refresh();
	}

    [ExecuteInEditMode]
    public void Update()
    {
        // Repositions only when the offset changes; moving TextLabel alone does not move the
        // shadow.
        if( this.ShadowOffset != this._targetOffset )
        {
            this.refresh();
        }
    }

    private void refresh()
    {
        this._targetOffset = this.ShadowOffset;

        var labelPosition = (Vector2) this.TextLabel.transform.position;
        var shadowPosition = labelPosition + this.ShadowOffset;

        this.ShadowLabel.transform.position = shadowPosition;
    }
}
