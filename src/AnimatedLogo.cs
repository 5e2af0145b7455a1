/*
 * Builds an animated spider logo out of sprite pieces. Create asks CreateCompositionLogo for an
 * 8-second cyclic outer CompositionSequence, which holds one inner sequence from
 * CreateCompositionlogo_animation; Create then centres the result on screen and may attach a
 * premium-edition caption. The inner builder first fills a dictionary from child name to parent
 * name, then makes each piece through CreateCompositionItem, which picks a CompositionSequence for
 * any name that appears as a parent and a plain CompositionElement otherwise. Every piece is
 * attached flat under its sequence and given a stepped z, a hot spot, a position and keys on its
 * Animator. Only after all pieces exist does ResolveParentInfo receive the dictionary, and each
 * sequence is played at the end of its own builder.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only static builders and keeps no state of its own, so each call to Create makes a fresh
/// set of GameObjects.
/// </summary>
public class AnimatedLogo 
{
    /// <summary>
    /// Returns the finished root, already playing and centred on screen. The steps run in a fixed
    /// order: build the composition, set its hot spot to its own centre, apply the hot-spot
    /// correction, and only then attach the caption. With the 1496 x 818 size set in
    /// CreateCompositionLogo, the hot spot comes out at (748, 409).
    /// </summary>
    public static CompositionSequence Create()
    {
        // Builds the whole tree and starts it playing before any of the placement below is
        // applied.
        CompositionSequence root = CreateCompositionLogo();

        // CreateCompositionLogo does not assign a name, so a caller that uses that method directly
        // gets whatever name CompositionSequence.Create gives.
        root.name = "animated_logo";
        
        // Reads the width and height that CreateCompositionLogo assigned, so this must come after
        // that call. Halving gives the canvas centre, (748, 409) for 1496 x 818.
        root.hotSpot = new Vector2( root.width / 2, root.height / 2 );
        
        // pos is half of App.ScreenWidth and App.ScreenHeight, for example (640, 360) on a 1280 x
        // 720 screen.
        root.pos = new Vector2( App.ScreenWidth / 2, App.ScreenHeight / 2 );
        
        // A fixed depth for the whole logo. Inside each sequence the children get z values
        // stepping down from -1, and the caption sits at local z -20.
        root.z = -300;

        // The root is the only object here that is explicitly set to manualUpdate false. Every
        // Animator and element made by the item factories below is set to true.
        root.manualUpdate = false;
        
        // Kept after the hotSpot assignment. The caption does not exist yet when this runs, so it
        // is not among the children this call can adjust.
        root.CorrectChildPosForHotSpot();
        

        // The caption is parented to root.transform, so it moves with the logo. It is a plain
        // GameObject with a TextMesh, has no Animator, and gets no keys.
        CreateCETextIfNeeded(root.transform);

        return root;
    }
    
    /// <summary>
    /// Does nothing unless App.COLLECTORS_EDITION is true. Otherwise it adds a coloured caption
    /// plus a black copy offset from it as a drop shadow; both show the localized premium_edition
    /// string in the same font resource.
    /// </summary>
    private static void CreateCETextIfNeeded(Transform parent)
    {
        if (App.COLLECTORS_EDITION)
        {
            // Unity's parent setter keeps the world position, so the localPosition assignment
            // after it is what places the caption at (40, -95, -20) relative to the root.
            // localScale one keeps the root's scale.
            GameObject CE_text = new GameObject("CE_text");
            CE_text.transform.parent = parent;
            CE_text.transform.localPosition = new Vector3(40.0f, -95.0f, -20.0f);
            CE_text.transform.localScale = Vector3.one;

            // In Unity, adding a TextMesh also adds a MeshRenderer to the object, which is why
            // GetComponent<MeshRenderer> further down finds one.
            TextMesh txt = CE_text .AddComponent<TextMesh>();
            txt.text = Localization.GetString("premium_edition");
            // Loads the font by Resources path. If nothing is found, txt.font is null and reading
            // txt.font.material below throws NullReferenceException.
            txt.font = (Font)Resources.Load("gui/font/psicopatologia");
            txt.anchor = TextAnchor.MiddleCenter;
            txt.alignment = TextAlignment.Center;
            txt.characterSize = 8;

            MeshRenderer renderer_ = CE_text.GetComponent<MeshRenderer>();
            renderer_.castShadows = true;
            renderer_.receiveShadows = true;
            // The font's material carries the glyph texture. In Unity, reading material on the
            // next line gives this renderer its own instance, so the colour set there does not
            // tint the font's shared material or the shadow.
            renderer_.material = txt.font.material;
            renderer_.material.color = new Color32(223, 221, 98, 255);

            // The shadow is a child of the caption, not of the root. Its offset of (3, -3, 1) is
            // therefore measured from the caption's own position.
            GameObject CE_text_shadow = new GameObject("CE_text_shadow");
            CE_text_shadow.transform.parent = CE_text.transform;
            CE_text_shadow.transform.localPosition = new Vector3(3.0f, -3.0f, 1f);
            CE_text_shadow.transform.localScale = Vector3.one;

            TextMesh txt2 = CE_text_shadow.AddComponent<TextMesh>();
            txt2.text = Localization.GetString("premium_edition");
            // Loads the same font resource again. The shadow's renderer takes its material from
            // the first TextMesh's font, so glyphs and material come from one resource.
            txt2.font = (Font)Resources.Load("gui/font/psicopatologia");
            txt2.anchor = TextAnchor.MiddleCenter;
            txt2.alignment = TextAlignment.Center;
            txt2.characterSize = 8;

            MeshRenderer renderer_2 = CE_text_shadow.GetComponent<MeshRenderer>();
            renderer_2.castShadows = true;
            renderer_2.receiveShadows = true;
            renderer_2.material = txt.font.material;
            // Opaque black, alpha 255, for the shadow copy. Its text, font, anchor and character
            // size must stay in step with the caption above for the two to line up.
            renderer_2.material.color = new Color32(0, 0, 0, 255);
        }
    }
    /// <summary>
    /// Builds the outer 8-second cyclic sequence of 1496 x 818 that holds one child, the sequence
    /// from CreateCompositionlogo_animation. Its parentsInfo stays empty because that single child
    /// sits directly under it.
    /// </summary>
    public static CompositionSequence CreateCompositionLogo()
    {
		CompositionSequence animated_logo = CompositionSequence.Create();
		// Length of one cycle. The child's Animator lifetime below uses the same 8, and so does
		// every Animator in the inner builder.
		float animated_logo_DURARATION  = 8;
		animated_logo.duration = animated_logo_DURARATION;
		animated_logo.width = 1496;
		animated_logo.height = 818;
		animated_logo.cyclic = true;
		CompositionElement child = null;
		Animator anim = null;
		// z counter for children: the first child gets -1, and any later one would start further
		// into negative values.
		float initialZ = -1;
		Dictionary<string, string> parentsInfo = new Dictionary<string, string>();
		// The inner sequence is fully built, keyed and playing before it is attached here.
		// Attaching it only sets its transform parent and the values that follow.
		child = CreateCompositionlogo_animation();
		child.name = "logo_animation_1";
		child.transform.parent = animated_logo.transform;
		child.z = initialZ;
		// Lowers the counter by the child's element count plus one, so a later sibling's z would
		// lie past the whole range the child's elements may use. For example, a count of 38 moves
		// the counter from -1 to -40.
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		// (861, 463) is exactly half of the inner sequence's 1722 x 926, that is, its centre. pos
		// (781, 394) lies inside the 1496 x 818 outer canvas.
		child.hotSpot = new Vector2(861.0f,463.0f);
		child.pos = new Vector2(781.0f,394.0f);
		// Expects an Animator on the child; a missing one would make SetLifeTime throw. A lifetime
		// of 0 to 8 matches the duration, so the child runs for the whole cycle.
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.Play();
		// Called with an empty dictionary once the child is attached, then the sequence is
		// started, which is the same finish the inner builder uses.
		ResolveParentInfo(parentsInfo,animated_logo);
		animated_logo.Play();
		return animated_logo;
    }
    /// <summary>
    /// Builds the inner 1722 x 926 sequence from 38 textured pieces loaded from
    /// animated_logo/texture paths. Each piece is attached flat under the sequence and keyed, and
    /// ResolveParentInfo links them into a hierarchy at the end.
    /// </summary>
    public static CompositionSequence CreateCompositionlogo_animation()
    {
		CompositionSequence logo_animation_1 = CompositionSequence.Create();
		// Equal to the outer sequence's duration of 8 seconds.
		float logo_animation_1_DURARATION  = 8;
		logo_animation_1.duration = logo_animation_1_DURARATION;
		logo_animation_1.width = 1722;
		logo_animation_1.height = 926;
		logo_animation_1.cyclic = true;
		CompositionElement child = null;
		Animator anim = null;
		float initialZ = -1;
		// Maps each child name to its parent's name. spid_head_1 and spider_fog_35 hang on
		// spid_body_2, which hangs on spider_web_36, and each of the eight legs is a chain from
		// layer_4 to layer_3 to layer_2 to layer_1 to spid_body_2. The map must be complete before
		// the first CreateCompositionItem call, because that call reads it to choose each piece's
		// type.
		Dictionary<string, string> parentsInfo = new Dictionary<string, string>();
		// Dictionary.Add throws on a duplicate key, so each child can be listed with only one
		// parent. The 35 entries name 26 distinct parents; those 26 pieces are built as
		// CompositionSequence and the other 12 as CompositionElement.
		parentsInfo.Add("spid_head_1","spid_body_2");
		parentsInfo.Add("spid_body_2","spider_web_36");
		parentsInfo.Add("leg_1_layer_4_3","leg_1_layer_3_4");
		parentsInfo.Add("leg_1_layer_3_4","leg_1_layer_2_5");
		parentsInfo.Add("leg_1_layer_2_5","leg_1_layer_1_6");
		parentsInfo.Add("leg_1_layer_1_6","spid_body_2");
		parentsInfo.Add("leg_2_layer_4_7","leg_2_layer_3_8");
		parentsInfo.Add("leg_2_layer_3_8","leg_2_layer_2_9");
		parentsInfo.Add("leg_2_layer_2_9","leg_2_layer_1_10");
		parentsInfo.Add("leg_2_layer_1_10","spid_body_2");
		parentsInfo.Add("leg_3_layer_4_11","leg_3_layer_3_12");
		parentsInfo.Add("leg_3_layer_3_12","leg_3_layer_2_13");
		parentsInfo.Add("leg_3_layer_2_13","leg_3_layer_1_14");
		parentsInfo.Add("leg_3_layer_1_14","spid_body_2");
		parentsInfo.Add("leg_4_layer_4_15","leg_4_layer_3_16");
		parentsInfo.Add("leg_4_layer_3_16","leg_4_layer_2_17");
		parentsInfo.Add("leg_4_layer_2_17","leg_4_layer_1_18");
		parentsInfo.Add("leg_4_layer_1_18","spid_body_2");
		// The second set of leg chains reuses the leg_1 to leg_4 prefixes, and only the numeric
		// suffix tells the two sets apart. Add would throw if two entries shared a full name.
		parentsInfo.Add("leg_1_layer_4_19","leg_1_layer_3_20");
		parentsInfo.Add("leg_1_layer_3_20","leg_1_layer_2_21");
		parentsInfo.Add("leg_1_layer_2_21","leg_1_layer_1_22");
		parentsInfo.Add("leg_1_layer_1_22","spid_body_2");
		parentsInfo.Add("leg_2_layer_4_23","leg_2_layer_3_24");
		parentsInfo.Add("leg_2_layer_3_24","leg_2_layer_2_25");
		parentsInfo.Add("leg_2_layer_2_25","leg_2_layer_1_26");
		parentsInfo.Add("leg_2_layer_1_26","spid_body_2");
		parentsInfo.Add("leg_3_layer_4_27","leg_3_layer_3_28");
		parentsInfo.Add("leg_3_layer_3_28","leg_3_layer_2_29");
		parentsInfo.Add("leg_3_layer_2_29","leg_3_layer_1_30");
		parentsInfo.Add("leg_3_layer_1_30","spid_body_2");
		parentsInfo.Add("leg_4_layer_4_31","leg_4_layer_3_32");
		parentsInfo.Add("leg_4_layer_3_32","leg_4_layer_2_33");
		parentsInfo.Add("leg_4_layer_2_33","leg_4_layer_1_34");
		parentsInfo.Add("leg_4_layer_1_34","spid_body_2");
		parentsInfo.Add("spider_fog_35","spid_body_2");
		// Every piece follows the same steps in this order: create it through
		// CreateCompositionItem with its dictionary name, set child.name to that same string,
		// parent it to the sequence, take the next z, set the hot spot, Resize, set pos and any
		// scale or angle, then key and play its Animator. The dictionary knows pieces only by
		// these strings.
		child = CreateCompositionItem("animated_logo/texture/web","web_38",parentsInfo);
		child.name = "web_38";
		child.transform.parent = logo_animation_1.transform;
		// Pieces get z -1 and then strictly lower values in creation order. web_38 therefore has
		// the highest z, and spid_head_1, created last, has the lowest.
		child.z = initialZ;
		// Subtracts the piece's element count plus one. If GetObjects returned 1 for a lone
		// element, the counter would step -1, -3, -5 and so on.
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(743.0f,403.5f);
		// Resize sits between hotSpot and pos for every piece in this builder.
		child.Resize();
		child.pos = new Vector2(830.0f,478.5f);
		anim = child.gameObject.GetComponent<Animator>();
		// Every piece gets a lifetime of 0 to 8, the sequence's duration, whether or not it has
		// keys.
		anim.SetLifeTime(0.0f,8);
		anim.Play();
		// text_37 is given a lifetime but no keys, and no other piece names it as a parent.
		child = CreateCompositionItem("animated_logo/texture/text","text_37",parentsInfo);
		child.name = "text_37";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(639.5f,190.5f);
		child.Resize();
		child.pos = new Vector2(895.5f,561.5f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.Play();
		// spider_web_36 is named as parent only by spid_body_2, so it becomes a sequence and heads
		// the chain that carries the body, head, fog and legs.
		child = CreateCompositionItem("animated_logo/texture/spider_web","spider_web_36",parentsInfo);
		child.name = "spider_web_36";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(2.5f,200.75f);
		child.Resize();
		child.pos = new Vector2(293.25f,594.75f);
		// The start angle equals the key value at time 0, so the pose set here matches the
		// Animator's first key. The same holds for every piece in this builder that sets an angle.
		child.angle = 0.815f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		// The value swings from 0.815 down to about -0.8 and back several times, and the last key
		// at 7.967 returns to 0.815, just under the 8-second duration, so the end of a cycle meets
		// its start.
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.815f );
		anim.SetKey( Animator.Trace.Rotation, 0.221f, 0.755f );
		anim.SetKey( Animator.Trace.Rotation, 1.77f, -0.749f );
		anim.SetKey( Animator.Trace.Rotation, 1.947f, -0.801f );
		anim.SetKey( Animator.Trace.Rotation, 2.169f, -0.746f );
		anim.SetKey( Animator.Trace.Rotation, 3.806f, 0.698f );
		anim.SetKey( Animator.Trace.Rotation, 3.983f, 0.746f );
		anim.SetKey( Animator.Trace.Rotation, 4.205f, 0.701f );
		anim.SetKey( Animator.Trace.Rotation, 6.064f, -0.616f );
		anim.SetKey( Animator.Trace.Rotation, 6.241f, -0.644f );
		anim.SetKey( Animator.Trace.Rotation, 6.418f, -0.607f );
		anim.SetKey( Animator.Trace.Rotation, 7.745f, 0.755f );
		anim.SetKey( Animator.Trace.Rotation, 7.967f, 0.815f );
		anim.Play();
		// spider_fog_35 lists spid_body_2 as its parent and has no keys. Its pos (26, 924) is set
		// in the sequence's space before ResolveParentInfo runs.
		child = CreateCompositionItem("animated_logo/texture/spider_fog","spider_fog_35",parentsInfo);
		child.name = "spider_fog_35";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(90.5f,109.5f);
		child.Resize();
		child.pos = new Vector2(26.0f,924.0f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.Play();
		// Leg pieces 34 down to 19 form the first set of four legs, created layer_1 first and
		// layer_4 last within each leg. Their keys stop at 5.0, well before the 8-second lifetime
		// ends.
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_1","leg_4_layer_1_34",parentsInfo);
		child.name = "leg_4_layer_1_34";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(0.75f,13.5f);
		child.Resize();
		child.pos = new Vector2(25.625f,915.625f);
		// Scale (-1, 1) flips the piece on x. In this builder only the layer_1 pieces of the first
		// set (34, 30, 26 and 22) get it.
		child.scale = new Vector2(-1.0f,1.0f);
		child.angle = 9.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		// The values 9, 28.8 and 0 repeat from 2.5 s on, so the angle at 5.0 equals the angle at
		// 0.
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 9.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.806f, 28.8f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 9.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 28.8f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 9.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_2","leg_4_layer_2_33",parentsInfo);
		child.name = "leg_4_layer_2_33";
		child.transform.parent = logo_animation_1.transform;
		// In every leg, layers 2 to 4 share one set of key values while layer_1 has its own. Here
		// layers 2 to 4 go 16, 18.8, 0, and layer_1 went 9, 28.8, 0, all at the same key times.
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(3.25f,1.25f);
		child.Resize();
		child.pos = new Vector2(37.75f,911.75f);
		child.angle = 16.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.806f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_3","leg_4_layer_3_32",parentsInfo);
		child.name = "leg_4_layer_3_32";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(20.0f,2.25f);
		child.Resize();
		child.pos = new Vector2(11.25f,921.25f);
		child.angle = 16.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.806f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_4","leg_4_layer_4_31",parentsInfo);
		child.name = "leg_4_layer_4_31";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(21.75f,3.25f);
		child.Resize();
		child.pos = new Vector2(3.875f,922.625f);
		child.angle = 16.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.806f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 18.8f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.0f );
		anim.Play();
		// This leg keys at 0.825, 1.698, 2.524, 3.349 and 4.175, so its keys fall at different
		// times from those of the leg before it.
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_1","leg_3_layer_1_30",parentsInfo);
		child.name = "leg_3_layer_1_30";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.75f,2.0f);
		child.Resize();
		child.pos = new Vector2(23.25f,919.125f);
		child.scale = new Vector2(-1.0f,1.0f);
		child.angle = 23.5f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 23.5f );
		anim.SetKey( Animator.Trace.Rotation, 0.825f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.698f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.524f, 23.5f );
		anim.SetKey( Animator.Trace.Rotation, 3.349f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.175f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 23.5f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_2","leg_3_layer_2_29",parentsInfo);
		child.name = "leg_3_layer_2_29";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(8.25f,2.5f);
		child.Resize();
		child.pos = new Vector2(40.25f,919.75f);
		child.angle = 15.5f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 0.825f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.698f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.524f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 3.349f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.175f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.5f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_3","leg_3_layer_3_28",parentsInfo);
		child.name = "leg_3_layer_3_28";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(23.5f,4.25f);
		child.Resize();
		child.pos = new Vector2(5.0f,922.75f);
		child.angle = 15.5f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 0.825f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.698f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.524f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 3.349f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.175f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.5f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_4","leg_3_layer_4_27",parentsInfo);
		child.name = "leg_3_layer_4_27";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(19.25f,11.25f);
		child.Resize();
		child.pos = new Vector2(4.0f,924.75f);
		child.angle = 15.5f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 0.825f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.698f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.524f, 15.5f );
		anim.SetKey( Animator.Trace.Rotation, 3.349f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.175f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.5f );
		anim.Play();
		// Layer_1 of this leg goes 0, -13, 4.737 and back, while its layers 2 to 4 go 0, 10,
		// 15.737. All four share the key times 0.839, 1.667, 2.518, 3.367 and 4.194.
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_1","leg_2_layer_1_26",parentsInfo);
		child.name = "leg_2_layer_1_26";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.75f,1.5f);
		child.Resize();
		child.pos = new Vector2(22.375f,922.625f);
		child.scale = new Vector2(-1.0f,1.0f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.839f, -13.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 4.737f );
		anim.SetKey( Animator.Trace.Rotation, 2.518f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.367f, -13.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.194f, 4.737f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_2","leg_2_layer_2_25",parentsInfo);
		child.name = "leg_2_layer_2_25";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(17.0f,2.25f);
		child.Resize();
		child.pos = new Vector2(38.75f,922.25f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.839f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 2.518f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.367f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.194f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_3","leg_2_layer_3_24",parentsInfo);
		child.name = "leg_2_layer_3_24";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(23.5f,4.5f);
		child.Resize();
		child.pos = new Vector2(2.25f,922.5f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.839f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 2.518f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.367f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.194f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_4","leg_2_layer_4_23",parentsInfo);
		child.name = "leg_2_layer_4_23";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(16.75f,12.0f);
		child.Resize();
		child.pos = new Vector2(4.25f,921.5f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.839f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 2.518f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.367f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.194f, 15.737f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		// Starts at -12 and keys at 0.833, 1.667, 2.5, 3.333 and 4.167, the same times as leg_1 of
		// the second set.
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_1","leg_1_layer_1_22",parentsInfo);
		child.name = "leg_1_layer_1_22";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.75f,1.75f);
		child.Resize();
		child.pos = new Vector2(23.75f,926.75f);
		child.scale = new Vector2(-1.0f,1.0f);
		child.angle = -12.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, -12.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, -12.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, -12.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_2","leg_1_layer_2_21",parentsInfo);
		child.name = "leg_1_layer_2_21";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(17.5f,2.25f);
		child.Resize();
		child.pos = new Vector2(36.75f,919.75f);
		child.angle = 14.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 14.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_3","leg_1_layer_3_20",parentsInfo);
		child.name = "leg_1_layer_3_20";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(22.25f,13.0f);
		child.Resize();
		child.pos = new Vector2(4.25f,923.5f);
		child.angle = 14.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 14.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_4","leg_1_layer_4_19",parentsInfo);
		child.name = "leg_1_layer_4_19";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(9.75f,21.75f);
		child.Resize();
		child.pos = new Vector2(4.25f,916.0f);
		child.angle = 14.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 14.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 16.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 14.0f );
		anim.Play();
		// Second set of four legs, suffixes 18 down to 3, built from the same textures. Layers 2
		// to 4 repeat the first set's hot spots and positions exactly, while the layer_1 pieces
		// sit at other positions and are not flipped.
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_1","leg_4_layer_1_18",parentsInfo);
		child.name = "leg_4_layer_1_18";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(0.75f,13.5f);
		child.Resize();
		child.pos = new Vector2(35.0f,915.5f);
		child.angle = -1.129f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, -1.129f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, -32.737f );
		anim.SetKey( Animator.Trace.Rotation, 1.639f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, -1.129f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, -32.737f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, -1.129f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_2","leg_4_layer_2_17",parentsInfo);
		child.name = "leg_4_layer_2_17";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(3.25f,1.25f);
		child.Resize();
		child.pos = new Vector2(37.75f,911.75f);
		child.angle = 10.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 1.639f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 10.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_3","leg_4_layer_3_16",parentsInfo);
		child.name = "leg_4_layer_3_16";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(20.0f,2.25f);
		child.Resize();
		child.pos = new Vector2(11.25f,921.25f);
		child.angle = 10.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 1.639f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 10.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_4_layer_4","leg_4_layer_4_15",parentsInfo);
		child.name = "leg_4_layer_4_15";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(21.75f,3.25f);
		child.Resize();
		child.pos = new Vector2(3.875f,922.625f);
		child.angle = 10.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 1.639f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 10.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 6.263f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 10.0f );
		anim.Play();
		// No start angle is set here. The keys begin at 0 and fall at 0.856, 1.593, 2.425, 3.352
		// and 4.168.
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_1","leg_3_layer_1_14",parentsInfo);
		child.name = "leg_3_layer_1_14";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.25f,1.5f);
		child.Resize();
		child.pos = new Vector2(37.25f,918.5f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.856f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.593f, -14.889f );
		anim.SetKey( Animator.Trace.Rotation, 2.425f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.352f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.168f, -14.889f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_2","leg_3_layer_2_13",parentsInfo);
		child.name = "leg_3_layer_2_13";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(8.25f,2.5f);
		child.Resize();
		child.pos = new Vector2(40.25f,919.75f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.856f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.593f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 2.425f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.352f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.168f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_3","leg_3_layer_3_12",parentsInfo);
		child.name = "leg_3_layer_3_12";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(23.5f,4.25f);
		child.Resize();
		child.pos = new Vector2(5.0f,922.75f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.856f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.593f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 2.425f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.352f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.168f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_3_layer_4","leg_3_layer_4_11",parentsInfo);
		child.name = "leg_3_layer_4_11";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(19.25f,11.25f);
		child.Resize();
		child.pos = new Vector2(4.0f,924.75f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.856f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.593f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 2.425f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.352f, 11.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.168f, 10.111f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 0.0f );
		anim.Play();
		// Swings between -16 and 13. The keys at 2.494 and 4.218 do not follow the even 2.5 s
		// offset used by most other legs.
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_1","leg_2_layer_1_10",parentsInfo);
		child.name = "leg_2_layer_1_10";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.75f,1.5f);
		child.Resize();
		child.pos = new Vector2(38.0f,922.5f);
		child.angle = -9.286f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, -9.286f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, -16.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 13.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.494f, -9.286f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, -16.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.218f, 13.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, -9.286f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_2","leg_2_layer_2_9",parentsInfo);
		child.name = "leg_2_layer_2_9";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(17.0f,2.25f);
		child.Resize();
		child.pos = new Vector2(38.75f,922.25f);
		child.angle = 16.714f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.494f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.218f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.714f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_3","leg_2_layer_3_8",parentsInfo);
		child.name = "leg_2_layer_3_8";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(23.5f,4.5f);
		child.Resize();
		child.pos = new Vector2(2.25f,922.5f);
		child.angle = 16.714f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.494f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.218f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.714f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_2_layer_4","leg_2_layer_4_7",parentsInfo);
		child.name = "leg_2_layer_4_7";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(16.75f,12.0f);
		child.Resize();
		child.pos = new Vector2(4.25f,921.5f);
		child.angle = 16.714f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.494f, 16.714f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 4.218f, 12.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 16.714f );
		anim.Play();
		// Last leg chain of the second set; its layer_4 piece, suffix 3, is the final leg piece
		// created before the body.
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_1","leg_1_layer_1_6",parentsInfo);
		child.name = "leg_1_layer_1_6";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(1.75f,1.75f);
		child.Resize();
		child.pos = new Vector2(36.75f,926.75f);
		child.angle = 15.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, -0.5f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, -0.5f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_2","leg_1_layer_2_5",parentsInfo);
		child.name = "leg_1_layer_2_5";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(17.5f,2.25f);
		child.Resize();
		child.pos = new Vector2(36.75f,919.75f);
		child.angle = 15.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_3","leg_1_layer_3_4",parentsInfo);
		child.name = "leg_1_layer_3_4";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(22.25f,13.0f);
		child.Resize();
		child.pos = new Vector2(4.25f,923.5f);
		child.angle = 15.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.0f );
		anim.Play();
		child = CreateCompositionItem("animated_logo/texture/leg_1_layer_4","leg_1_layer_4_3",parentsInfo);
		child.name = "leg_1_layer_4_3";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(9.75f,21.75f);
		child.Resize();
		child.pos = new Vector2(4.25f,916.0f);
		child.angle = 15.0f;
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 0.833f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 1.667f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 2.5f, 15.0f );
		anim.SetKey( Animator.Trace.Rotation, 3.333f, 13.5f );
		anim.SetKey( Animator.Trace.Rotation, 4.167f, 0.0f );
		anim.SetKey( Animator.Trace.Rotation, 5.0f, 15.0f );
		anim.Play();
		// spid_body_2 is the parent named by 10 entries: the head, the fog and the layer_1 of all
		// eight legs. It is the only piece with position keys.
		child = CreateCompositionItem("animated_logo/texture/spid_body","spid_body_2",parentsInfo);
		child.name = "spid_body_2";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(30.0f,31.5f);
		child.Resize();
		// Equal to the position key at time 0, so the set pose and the first key agree.
		child.pos = new Vector2(7.129f,680.028f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		// Moves from (7.129, 680.028) at 0 s to (5.616, 701.001) at 5 s and back to the start
		// value at 7.967 s, a shift of about 21 units in y and 1.5 in x.
		anim.SetKey( Animator.Trace.Position, 0.0f, new Vector2( 7.129f, 680.028f ) );
		anim.SetKey( Animator.Trace.Position, 5.0f, new Vector2( 5.616f, 701.001f ) );
		anim.SetKey( Animator.Trace.Position, 7.967f, new Vector2( 7.129f, 680.028f ) );
		// The figure 25 equals the number of rotation SetKey calls that follow.
		anim.Reserve( Animator.Trace.Rotation, 25 );
		// Before 5 s the keys are about 0.7 s apart; after it they come in groups of three about
		// 0.1 s apart, ending at 0 at 7.967 just as they start.
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.000f );
		anim.SetKey( Animator.Trace.Rotation, 0.667f, 1.047f );
		anim.SetKey( Animator.Trace.Rotation, 1.472f, -0.763f );
		anim.SetKey( Animator.Trace.Rotation, 2.250f, 0.937f );
		anim.SetKey( Animator.Trace.Rotation, 3.028f, -0.796f );
		anim.SetKey( Animator.Trace.Rotation, 3.722f, 0.981f );
		anim.SetKey( Animator.Trace.Rotation, 4.444f, -0.978f );
		anim.SetKey( Animator.Trace.Rotation, 5.000f, 0.000f );
		anim.SetKey( Animator.Trace.Rotation, 5.267f, 1.029f );
		anim.SetKey( Animator.Trace.Rotation, 5.371f, 1.169f );
		anim.SetKey( Animator.Trace.Rotation, 5.474f, 0.948f );
		anim.SetKey( Animator.Trace.Rotation, 5.890f, -0.932f );
		anim.SetKey( Animator.Trace.Rotation, 5.994f, -1.112f );
		anim.SetKey( Animator.Trace.Rotation, 6.097f, -0.936f );
		anim.SetKey( Animator.Trace.Rotation, 6.461f, 0.813f );
		anim.SetKey( Animator.Trace.Rotation, 6.513f, 0.904f );
		anim.SetKey( Animator.Trace.Rotation, 6.617f, 0.770f );
		anim.SetKey( Animator.Trace.Rotation, 6.980f, -0.793f );
		anim.SetKey( Animator.Trace.Rotation, 7.084f, -0.948f );
		anim.SetKey( Animator.Trace.Rotation, 7.188f, -0.770f );
		anim.SetKey( Animator.Trace.Rotation, 7.499f, 0.925f );
		anim.SetKey( Animator.Trace.Rotation, 7.551f, 1.022f );
		anim.SetKey( Animator.Trace.Rotation, 7.655f, 0.934f );
		anim.SetKey( Animator.Trace.Rotation, 7.863f, 0.192f );
		anim.SetKey( Animator.Trace.Rotation, 7.967f, 0.000f );
		anim.Play();
		// Created last, so it gets the lowest z of all pieces. Its 25 rotation keys use exactly
		// the body's key times, with values roughly three times as large before 5 s, for example
		// 3.275 against 1.047 at 0.667 s.
		child = CreateCompositionItem("animated_logo/texture/spid_head","spid_head_1",parentsInfo);
		child.name = "spid_head_1";
		child.transform.parent = logo_animation_1.transform;
		child.z = initialZ;
		initialZ -= child.GetObjects<CompositionElement>(true).Count + 1;
		child.hotSpot = new Vector2(10.5f,4.0f);
		child.Resize();
		// pos is set in the sequence's space before ResolveParentInfo runs, as for every other
		// piece.
		child.pos = new Vector2(28.5f,916.0f);
		anim = child.gameObject.GetComponent<Animator>();
		anim.SetLifeTime(0.0f,8);
		// Again equal to the number of rotation SetKey calls that follow.
		anim.Reserve( Animator.Trace.Rotation, 25 );
		anim.SetKey( Animator.Trace.Rotation, 0.0f, 0.000f );
		anim.SetKey( Animator.Trace.Rotation, 0.667f, 3.275f );
		anim.SetKey( Animator.Trace.Rotation, 1.472f, -2.247f );
		anim.SetKey( Animator.Trace.Rotation, 2.250f, 2.940f );
		anim.SetKey( Animator.Trace.Rotation, 3.028f, -2.348f );
		anim.SetKey( Animator.Trace.Rotation, 3.722f, 3.074f );
		anim.SetKey( Animator.Trace.Rotation, 4.444f, -2.903f );
		anim.SetKey( Animator.Trace.Rotation, 5.000f, 0.000f );
		anim.SetKey( Animator.Trace.Rotation, 5.267f, 1.661f );
		anim.SetKey( Animator.Trace.Rotation, 5.371f, 1.908f );
		anim.SetKey( Animator.Trace.Rotation, 5.474f, 1.518f );
		anim.SetKey( Animator.Trace.Rotation, 5.890f, -1.792f );
		anim.SetKey( Animator.Trace.Rotation, 5.994f, -2.110f );
		anim.SetKey( Animator.Trace.Rotation, 6.097f, -1.799f );
		anim.SetKey( Animator.Trace.Rotation, 6.461f, 1.280f );
		anim.SetKey( Animator.Trace.Rotation, 6.513f, 1.441f );
		anim.SetKey( Animator.Trace.Rotation, 6.617f, 1.205f );
		anim.SetKey( Animator.Trace.Rotation, 6.980f, -1.548f );
		anim.SetKey( Animator.Trace.Rotation, 7.084f, -1.820f );
		anim.SetKey( Animator.Trace.Rotation, 7.188f, -1.508f );
		anim.SetKey( Animator.Trace.Rotation, 7.499f, 1.478f );
		anim.SetKey( Animator.Trace.Rotation, 7.551f, 1.649f );
		anim.SetKey( Animator.Trace.Rotation, 7.655f, 1.493f );
		anim.SetKey( Animator.Trace.Rotation, 7.863f, 0.192f );
		anim.SetKey( Animator.Trace.Rotation, 7.967f, 0.000f );
		anim.Play();
		// Runs once every piece exists and is named, handing over the 35 child-to-parent pairs.
		// The sequence is then played and returned to CreateCompositionLogo, which renames and
		// places it.
		ResolveParentInfo(parentsInfo,logo_animation_1);
		logo_animation_1.Play();
		return logo_animation_1;
    }
	/// <summary>
	/// Chooses the type from the dictionary's values: a name that some piece lists as its parent
	/// gets a CompositionSequence, and any other name gets a plain CompositionElement. For example,
	/// spid_body_2 appears as a value and becomes a sequence, while spid_head_1 appears only as a
	/// key and becomes an element. The name is not assigned here. A null dictionary throws
	/// NullReferenceException, and ContainsValue scans every value, so its cost grows with the
	/// dictionary's size.
	/// </summary>
	public static CompositionElement CreateCompositionItem(string textureFileName, string name, Dictionary<string, string> parentsInfo)
    {
        if (parentsInfo.ContainsValue(name))
            return CreateCompositionSequenceWithSprite(textureFileName);
        else
            return CreateCompositionElement(textureFileName);
    }
    /// <summary>
    /// Loads through SubstituteHDTextures.ResourcesLoad. The as-cast turns a result that is not a
    /// Texture into null, which the overload below logs but still uses to build an element.
    /// </summary>
    public static CompositionElement CreateCompositionElement(string textureFileName)
    {
        return CreateCompositionElement(textureFileName, SubstituteHDTextures.ResourcesLoad(textureFileName) as Texture);
    }
    /// <summary>
    /// Builds a GameObject that carries an Animator and a CompositionElement, both set to
    /// manualUpdate, with collider auto-creation and mouse input turned off, and initialises it
    /// with the shader found by name and the given texture. The builders fetch this Animator back
    /// with GetComponent&lt;Animator&gt;.
    /// </summary>
    public static CompositionElement CreateCompositionElement(string textureFileName, Texture texture)
    {
        GameObject go = new GameObject();
        // Animator here is a type with SetLifeTime, SetKey and Trace, not Unity's component of
        // that name. A type in the global namespace takes precedence over one brought in by using
        // UnityEngine.
        Animator animator = go.AddComponent<Animator>();
        animator.manualUpdate = true;

        CompositionElement item = go.AddComponent<CompositionElement>();
        item.manualUpdate = true;
        item.omitColliderAutoCreation = true;
        item.ignoreMouse = true;
        item.Init(Shader.Find("vexillum/Sprites/Normal"),texture);

        // A missing texture is not an error here: Init has already run with null, two warnings log
        // the path, and the element is still returned.
        if (texture == null)
        {
            Debug.LogWarning("texture not found");
            Debug.LogWarning(textureFileName);
        }
		
		return item;
    }
    /// <summary>
    /// Same construction as CreateCompositionElement but with a CompositionSequence component;
    /// CreateCompositionItem uses it for pieces that others name as parent. It loads the texture
    /// itself instead of taking one.
    /// </summary>
    public static CompositionSequence CreateCompositionSequenceWithSprite(string textureFileName)
    {
        Texture texture = SubstituteHDTextures.ResourcesLoad(textureFileName) as Texture;

        GameObject go = new GameObject();
        Animator animator = go.AddComponent<Animator>();
        animator.manualUpdate = true;

        CompositionSequence item = go.AddComponent<CompositionSequence>();
        item.manualUpdate = true;
        item.omitColliderAutoCreation = true;
        item.ignoreMouse = true;
        item.Init(Shader.Find("vexillum/Sprites/Normal"), texture);

        if (texture == null)
        {
            Debug.LogWarning("texture not found");
            Debug.LogWarning(textureFileName);
        }

        return item;
    }
    /// <summary>
    /// Forwards the dictionary to the sequence's own ResolveParentInfo. Both builders call it after
    /// all children are attached and before Play.
    /// </summary>
    public static void ResolveParentInfo(Dictionary<string, string> parentsInfo, CompositionSequence mainSequence)
    {
        mainSequence.ResolveParentInfo(parentsInfo);
    }

}
