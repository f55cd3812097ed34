// Stand-in for Unity's sprites, sprite atlases, CanvasGroup and UI.Image: no renderer runs, they only hold what would be drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    //Missing art: a sprite is its name only
    public class Sprite : Object
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.U2D
{
    //A blank placeholder atlas: it hands out a placeholder sprite of each name asked for
    public class SpriteAtlas : Object
    {
        Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            Sprite s;
            if (!mSprites.TryGetValue(name, out s))
            {
                s = new Sprite();
                s.name = name;
                mSprites[name] = s;
            }
            return s;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;

        public void SetNativeSize()
        {
            //Placeholder sprites have no pixel size, so the rect keeps the size it has
        }
    }
}
