/*
 * Wipes a dust layer where the player drags. Process maps a held touch inside the dust area to a
 * point on a 100 by 75 render texture. After the mask camera renders, OnPostRender stamps the
 * eraser there with GL, reads the texture back and measures the drawn share. Once that reaches
 * percent_to_show, ShowImage fades the dust alpha from 1 to 0 over showing_time, then IsImageShown
 * turns true. Init must run before Process, since it sets the dust area.
 */
using UnityEngine;

public class MaskCamera : InputBase {
	public static MaskCamera Instance;
	public GameObject dust;
	public Material eraser_material;
	public Camera mask_camera;
	public AudioSource sound;

	int width = 100;
	int height = 75;

	/// <summary>
	/// Makes the first render after Init clear the texture to transparent, so earlier wiping is
	/// dropped.
	/// </summary>
	bool clear_gl;
	Rect screen_rect;
	Vector2? newHolePosition;
	bool image_shown;
	bool image_showing;
	float cur_time;
	RenderTexture render_texture;
	float percent_to_show = .9f;
    float showing_time = 1f;

	void Awake()  {
		Instance = this;
	}

	public bool IsImageShown {
		get {
			return image_shown;
		}
	}

	public void Init () {
		mask_camera.enabled = true;
		render_texture = mask_camera.targetTexture;
		// A created render texture keeps its size, so the size is set only before creation.
		if( !render_texture.IsCreated() ) {
			render_texture.width = width;
			render_texture.height = height;
		}
		dust.transform.localScale = Vector3.one;
		var spriteSize = dust.GetComponent<SpriteRenderer>().sprite;
		dust.transform.localScale = new Vector3( GetScreen.width / spriteSize.bounds.size.x, GetScreen.height / spriteSize.bounds.size.y, 1 );
		var bounds = dust.GetComponent<Renderer>().bounds;
		screen_rect.x = bounds.min.x;
		screen_rect.y = dust.GetComponent<Renderer>().bounds.min.y;
		screen_rect.width = dust.GetComponent<Renderer>().bounds.size.x;
		screen_rect.height = dust.GetComponent<Renderer>().bounds.size.y;
		dust.GetComponent<Renderer>().material.SetFloat( "_Alpha", 1 );
		image_showing = false;
		image_shown = false;
		clear_gl = true;
		newHolePosition = null;
	}

	public void Release () {
		mask_camera.enabled = false;
		image_showing = false;
		image_shown = false;
	}

    public void SetPercentToShow(float value)
    {
        percent_to_show = value;
    }

	public void ShowImage() {
		image_showing = true;
		image_shown = false;
		cur_time = 0;
	}

	public void Process() {
		newHolePosition = null;
		if( !image_showing && !image_shown ) {
			if( Input.GetMouseButton(0) ) {
				var mousePosition = InputManager.Instance.GetTouchPosition();
				if( screen_rect.Contains( mousePosition ) ) {
					// Example: with the area starting at x -8 and 16 wide, a touch at x 0 maps to
					// 100 * 8 / 16 = 50.
					newHolePosition = new Vector2( width * (mousePosition.x - screen_rect.xMin) / screen_rect.width, height * (mousePosition.y - screen_rect.yMin) / screen_rect.height );
				}
			}
		} else if( image_showing ) {
			cur_time += Time.deltaTime;
			// Example: halfway through the one second fade, the alpha is 0.5.
			dust.GetComponent<Renderer>().material.SetFloat( "_Alpha", Mathf.Lerp( 1, 0, cur_time / showing_time ) );
			if( cur_time >= showing_time ) {
				image_showing = false;
				image_shown = true;
			}
		}
	}

	float CleaningPercent( Texture2D texture ) {
		int noclearColors = 0;
		// Counts drawn pixels, those with nonzero alpha, as a share of all pixels. Example: 4500
		// of 7500 gives 0.6.
		for( int x = 0; x < width; x++ ) for( int y = 0; y < height; y++ )
			if( texture.GetPixel( x, y ).a != 0 )
				noclearColors++;
		return (float)noclearColors / (width * height);
	}

	public void OnPostRender() {

		if( !image_shown && !image_showing ) {
			if( clear_gl ) {
				clear_gl = false;
				GL.Clear( false, true, new Color( 0, 0, 0, 0 ) );
			}
			if( newHolePosition != null ) {
				var hole = CutHole( new Vector2( width, height ), newHolePosition.Value );
				if( CleaningPercent( hole ) >= percent_to_show ) {
					ShowImage();
				}
				Destroy( hole );
			}
		}
	}

	Texture2D CutHole(Vector2 imageSize, Vector2 imageLocalPosition) {
		var sourceRect = new Rect( 0, 0, 1, 1 );
		// The quad is placed in the 0 to 1 space set by GL.LoadOrtho, centered on the hole and
		// sized like the eraser texture in mask pixels. Example: a 20 pixel eraser at (50, 30)
		// spans x 0.4 to 0.6.
		var destRect = new Rect(
			(imageLocalPosition.x - .5f * eraser_material.mainTexture.width) / imageSize.x,
			(imageLocalPosition.y - .5f * eraser_material.mainTexture.height) / imageSize.y,
			eraser_material.mainTexture.width / imageSize.x,
			eraser_material.mainTexture.height / imageSize.y
		);
		GL.PushMatrix();
		GL.LoadOrtho();
		for (int i = 0; i < eraser_material.passCount; i++)
		{
			eraser_material.SetPass (i);
			GL.Begin (GL.QUADS);
			GL.Color (Color.white);
			GL.TexCoord2 (sourceRect.xMin, sourceRect.yMax);
			GL.Vertex3 (destRect.xMin, destRect.yMax, 0);
			GL.TexCoord2 (sourceRect.xMax, sourceRect.yMax);
			GL.Vertex3 (destRect.xMax, destRect.yMax, 0);
			GL.TexCoord2 (sourceRect.xMax, sourceRect.yMin);
			GL.Vertex3 (destRect.xMax, destRect.yMin, 0);
			GL.TexCoord2 (sourceRect.xMin, sourceRect.yMin);
			GL.Vertex3 (destRect.xMin, destRect.yMin, 0);
			GL.End ();
		}
		GL.PopMatrix();
		// The texture is read back after drawing into a new Texture2D, which the caller must
		// destroy, as OnPostRender does.
		RenderTexture.active = render_texture;
		Texture2D readableText = new Texture2D( width, height );
		readableText.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
		readableText.Apply( false );
		readableText.Compress( false );
		RenderTexture.active = null;
		return readableText;
	}
}
