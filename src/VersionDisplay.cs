/*
 * Builds a version label at runtime: Awake adds a black SpriteText reading "V 0.42 (10)" and an
 * EZScreenPlacement that anchors it to the screen's right and top.
 */
using UnityEngine;

public class VersionDisplay : MonoBehaviour
{
   public const int MINOR_VERSION = 42;
   public const int MAJOR_VERSION = 0;
   public const int BUILD = 10;

   private SpriteText spriteText;
   private EZScreenPlacement placement;

   void Awake()
   {
      spriteText = gameObject.AddComponent<SpriteText>();
      spriteText.Anchor = SpriteText.Anchor_Pos.Upper_Right;
      spriteText.Text = string.Format("V {0}.{1} ({2})", MAJOR_VERSION,MINOR_VERSION,  BUILD);
      spriteText.SetCharacterSize(0.4f);
      spriteText.SetColor(new Color(0, 0, 0, 1));

      placement = gameObject.AddComponent<EZScreenPlacement>();
      placement.relativeTo.horizontal = EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_RIGHT;
      placement.relativeTo.vertical = EZScreenPlacement.VERTICAL_ALIGN.SCREEN_TOP;
      // Both offsets are -10, measured from the right and top references set just above.
      placement.screenPos[0] = -10;
      placement.screenPos[1] = -10;
   }
}
