/*
 * Popup with a title, three localized offer descriptions and a Close button, all of whose handlers
 * are registered against the "HudCam" camera in Start and removed in OnDestroy. Closing runs the
 * method named by closedCallback on callbackTarget through SendMessage and then removes the popup,
 * so the opener must set both fields first.
 */
using UnityEngine;

public class FreePopup : MonoBehaviour
{
	#region Static variables

	#endregion
	
	#region Variables
	
	/// <summary>
	/// Method name invoked on callbackTarget by SendMessage when the popup closes; it must exist on
	/// that object.
	/// </summary>
	public string closedCallback;
	public GameObject callbackTarget;
	public GameObject closeButton;
	public CCText closeText;
	public CCText titleText;

	public CCText nativeXDesc;
	public CCText tapJoyDesc;
	public CCText vungleDesc;

	public GameObject nativeXButton;
	public GameObject tapjoyButton;
	public GameObject vungleButton;
	
	#endregion
	
	#region Start / Update
	
	void Start()
	{
		Configuration.lastScreen( FlurryEvents.SCREEN_FREE );
		titleText.Font = FontLocalizer.getFont();
		titleText.renderer.materials = new Material[]{ FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		titleText.Text = Localizer.getString( "freePopup_title" );
		
		closeText.Font = FontLocalizer.getFont();
		closeText.renderer.materials = new Material[]{ FontLocalizer.getOutline(FontOutlineColor.Black) };
		closeText.Text = Localizer.getString( "popup_close" );

		nativeXDesc.Font = FontLocalizer.getFont();
		nativeXDesc.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		nativeXDesc.Text = Localizer.getString( "freePopup_natveXDesc" );

		tapJoyDesc.Font = FontLocalizer.getFont();
		tapJoyDesc.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		tapJoyDesc.Text = Localizer.getString( "freePopup_tapjoyDesc" );

		vungleDesc.Font = FontLocalizer.getFont();
		vungleDesc.renderer.materials = new Material[]{ FontLocalizer.getSmooth() };
		vungleDesc.Text = Localizer.getString( "freePopup_VungleDesc" );

		InteractionUtils.addObject( nativeXButton, "onNativeXPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( tapjoyButton, "onTapjoyPressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( vungleButton, "onVunglePressed", this.gameObject, Utils.getCamera( "HudCam" ) );
		InteractionUtils.addObject( closeButton, "onClosePressed", this.gameObject, Utils.getCamera( "HudCam" ) );
	}

	public void onNativeXPressed()
	{

	}

	public void onTapjoyPressed()
	{

	}

	public void onVunglePressed()
	{

	}

	/// <summary>
	/// The callback runs before removePopup, so the opener is notified while this popup still
	/// exists.
	/// </summary>
	public void onClosePressed(){
		SoundManager.playButton();
		callbackTarget.SendMessage( closedCallback );
		PopupManager.instance.removePopup( this.gameObject );
	}

	#endregion
	
	#region Destroy
	
	void OnDestroy()
	{
		InteractionUtils.removeObject( nativeXButton );
		InteractionUtils.removeObject( tapjoyButton );
		InteractionUtils.removeObject( vungleButton );
		InteractionUtils.removeObject( closeButton );
	}
	
	#endregion
}
