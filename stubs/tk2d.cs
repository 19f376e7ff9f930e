// Stand-in for tk2d, a sprite and text renderer: each keeps what it was set to, for the host to show.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;
    public void SetSprite(string name) => spriteName = name;
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text, shown;
    // The text shows once committed.
    public void Commit() => shown = text;
}

public class tk2dUIItem : MonoBehaviour { }
