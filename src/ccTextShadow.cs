/*
 * Places a shadow label at a fixed offset from a text label in world space. Start fills in missing
 * label references from this object and its children. Update moves the shadow again only when
 * ShadowOffset differs from the last applied offset.
 */
using UnityEngine;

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
            // GetComponentsInChildren also lists this object itself, so the text label is skipped.
            foreach( var label in base.GetComponentsInChildren<UILabel>() )
                if( this.ShadowLabel == null && label != this.TextLabel ) this.ShadowLabel = label;
        }

        this.refresh();
	}

    [ExecuteInEditMode]
    public void Update()
    {
        // _targetOffset holds the last applied offset, so moving the text label alone does not
        // move the shadow until the offset changes.
        if( this.ShadowOffset != this._targetOffset )
        {
            this.refresh();
        }
    }

    private void refresh()
    {
        this._targetOffset = this.ShadowOffset;

        var labelPosition = (Vector2) this.TextLabel.transform.position;
        // The Vector2 cast drops z, so the offset works in x and y only; text at (10, 4) with
        // offset (-5, -5) puts the shadow at (5, -1).
        Vector3 shadowPosition = labelPosition + this.ShadowOffset;
        // The shadow keeps its own depth.
        shadowPosition.z = this.ShadowLabel.transform.position.z;

        this.ShadowLabel.transform.position = shadowPosition;
    }
}
