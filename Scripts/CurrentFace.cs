/*
 * Shows the face of the figure the user last touched on a UI Image and plays or stops music for
 * one selected character at a time. Each character has a flag saying it is selected, a flag saying
 * its AudioPlugin has had Init called, and its own plugin. Figure scripts, such as the one that
 * drags Beligkekas, call SetCurrentFace and one Set...Active method when a figure is touched. The
 * music button then calls playMusic or DeleteMusic, which act only on the selected character.
 * Start must run first, because it looks up the Image and creates every plugin these methods use.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentFace : MonoBehaviour {

	/// <summary>
	/// These two sprites are public for the Inspector; the methods here set the face through
	/// SetCurrentFace instead.
	/// </summary>
	public Sprite currentImage;
	public Sprite noFace;
	/// <summary>
	/// Found in Start; SetCurrentFace writes its sprite, so it throws if called before Start has
	/// run.
	/// </summary>
	Image imageComponent;

	/// <summary>
	/// Each character has two flags. The "Active" flag is true for at most one character after any
	/// Set...Active call. The "MusicLoad" flag is true once that character's plugin has had Init
	/// called and no later step has undone it.
	/// </summary>
	bool isMparmpaGiorgosActive = false;
	bool isMparmpaGiorgosMusicLoad = false;

	/// <summary>
	/// A "MusicLoad" flag goes back to false in two cases: DeleteMusic stops that plugin, or
	/// playMusic finds that its duration is 0.
	/// </summary>
	bool isKaragiozisActive=false;
	bool isKaragiozisMusicLoad=false;
    bool isXatziabatisActive = false;
	bool isXatziabatisMusicLoad=false;
	bool isMorfoniosActive = false;
	bool isMorfoniosMusicLoad=false;
	bool isKolitiriActive = false;
	bool isKolitiriMusicLoad=false;
	bool isKopritisActive = false;
	bool isKopritisMusicLoad=false;
	bool isMirigkokosActive = false;
	bool isMirigkokosMusicLoad=false;
	bool isXanoumisaActive = false;
	bool isXanoumisaMusicLoad=false;
	bool isPasasActive = false;
	bool isPasasMusicLoad=false;
	bool isMpeisActive = false;
	bool isMpeisMusicLoad=false;
	bool isEbraiosActive = false;
	bool isEbraiosMusicLoad=false;
	bool isBeligkekasActive = false;
	bool isBeligkekasMusicLoad=false;

	/// <summary>
	/// Each character has a separate plugin, so loading one character's music never touches
	/// another's. They are added to this object in Start, as a MonoBehaviour must be, so that
	/// Unity releases their players in OnDestroy.
	/// </summary>
	AudioPlugin karagiozisPlugin;
	AudioPlugin XatziabatisPlugin;
	AudioPlugin MorfoniosPlugin;
	AudioPlugin KolitiriPlugin;
	AudioPlugin MirigkokosPlugin;
	AudioPlugin XanoumisaPlugin;
	AudioPlugin KopritisPlugin;
	AudioPlugin PasasPlugin;
	AudioPlugin MpeisPlugin;
	AudioPlugin EbraiosPlugin;
	AudioPlugin BeligkekasPlugin;
	AudioPlugin MparmpaGiorgosPlugin;



	/// <summary>
	/// Clears every selection, so a following playMusic or DeleteMusic matches no branch and does
	/// nothing.
	/// </summary>
	public void DeactivateAllFigures()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Each Set...Active method writes all twelve "Active" flags and sets only its own character to
	/// true. This keeps the playMusic and DeleteMusic else-if chains choosing exactly one plugin. A
	/// new character must be added to every one of these methods, to DeactivateAllFigures and to
	/// both chains.
	/// </summary>
	public void SetKaragioziActive()
	{
		isKaragiozisActive = true;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;

	}
	/// <summary>
	/// Selects Xatziabatis and clears every other selection.
	/// </summary>
	public void SetXatziabatisActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = true;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;

	}
	/// <summary>
	/// Selects Morfonios and clears every other selection.
	/// </summary>
	public void SetMorfoniosActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = true;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Kolitiri and clears every other selection.
	/// </summary>
	public void SetKolitiriActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = true;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;

	}
	/// <summary>
	/// Selects Kopritis and clears every other selection.
	/// </summary>
	public void SetKopritisActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = true;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Mirigkokos and clears every other selection.
	/// </summary>
	public void SetMirigkokosActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = true;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Xanoumisa and clears every other selection.
	/// </summary>
	public void SetXanoumisaActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = true;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Pasas and clears every other selection.
	/// </summary>
	public void SetPasasActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = true;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Mpeis and clears every other selection.
	/// </summary>
	public void SetMpeisActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = true;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Ebraios and clears every other selection.
	/// </summary>
	public void SetEbraiosActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = true;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = false;
	}
	/// <summary>
	/// Selects Beligkekas and clears every other selection.
	/// </summary>
	public void SetBeligkekasActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = true;
		isMparmpaGiorgosActive = false;
	}

	/// <summary>
	/// Selects MparmpaGiorgos and clears every other selection.
	/// </summary>
	public void SetMparmpaGiorgosActive()
	{
		isKaragiozisActive = false;
		isXatziabatisActive = false;
		isMorfoniosActive = false;
		isKolitiriActive = false;
		isKopritisActive = false;
		isMirigkokosActive = false;
		isXanoumisaActive = false;
		isPasasActive = false;
		isMpeisActive = false;
		isEbraiosActive = false;
		isBeligkekasActive = false;
		isMparmpaGiorgosActive = true;
	}

	/// <summary>
	/// Stops only the selected character's plugin and clears its "MusicLoad" flag, so the next
	/// playMusic for that character starts again with Init. Plugins of characters that are not
	/// selected keep their state. If nothing is selected, nothing happens.
	/// </summary>
	public void DeleteMusic()
	{
		// The branches follow the same order as in playMusic. Because at most one "Active" flag is
		// true, at most one branch runs.
		if (isKaragiozisActive) {
			this.karagiozisPlugin.Stop ();
			this.isKaragiozisMusicLoad = false;

		} else if (isXatziabatisActive) {
			this.XatziabatisPlugin.Stop ();
			this.isXatziabatisMusicLoad = false;
		} else if (isMorfoniosActive) {
			this.MorfoniosPlugin.Stop ();
			this.isMorfoniosMusicLoad = false;

		} else if (isKolitiriActive) {

			this.KolitiriPlugin.Stop ();
			this.isKolitiriMusicLoad = false;

		} else if (isKopritisActive) {
			this.KopritisPlugin.Stop ();
			this.isKopritisMusicLoad = false;
		} else if (isMirigkokosActive) {
			this.MirigkokosPlugin.Stop ();
			this.isMirigkokosMusicLoad=false;
		} else if (isXanoumisaActive) {
			this.XanoumisaPlugin.Stop ();
			this.isXanoumisaMusicLoad = false;
		} else if (isPasasActive) {
			this.PasasPlugin.Stop ();
			this.isPasasMusicLoad = false;
		} else if (isMpeisActive) {
			this.MpeisPlugin.Stop ();
			this.isMpeisMusicLoad = false;
		} else if (isEbraiosActive) {
			this.EbraiosPlugin.Stop ();
			this.isEbraiosMusicLoad = false;

		} else if (isBeligkekasActive) {
			this.BeligkekasPlugin.Stop ();
			this.isBeligkekasMusicLoad = false;
		}else if (isMparmpaGiorgosActive) {
			this.MparmpaGiorgosPlugin.Stop ();
			this.isMparmpaGiorgosMusicLoad = false;
		}

	}
	/// <summary>
	/// Takes two calls to reach playback for a character. The first call sees the "MusicLoad" flag
	/// false, so it calls Init(null), sets the flag and returns without starting. A later call runs
	/// Prepare and checks GetDuration: 0 clears the flag and returns, and anything else calls
	/// Start. Example: select Karagiozis and press play three times with a zero duration. Call one
	/// runs Init, call two clears the flag, and call three runs Init again.
	/// </summary>
	public void playMusic()
	{

		if (isKaragiozisActive) {
			// Nothing is played on this path; the method only marks the plugin as initialised.
			if (!this.isKaragiozisMusicLoad) {
				this.karagiozisPlugin.Init (null);
				this.isKaragiozisMusicLoad = true;


			} else {
				// Prepare must come before GetDuration, because the duration is read from the
				// prepared plugin.
				this.karagiozisPlugin.Prepare();
				// A duration of 0 is taken as nothing to play. Clearing the flag sends the next
				// call back through Init rather than retrying Prepare.
				if(this.karagiozisPlugin.GetDuration()==0)
				{
					this.isKaragiozisMusicLoad=false;
					return;
				}

				// Reached only when the plugin was initialised on an earlier call and reports a
				// non-zero duration.
				this.karagiozisPlugin.Start ();

			}
		} else if (isXatziabatisActive) {
			// Every remaining branch repeats the Karagiozis steps with that character's own plugin
			// and flag.
			if (!this.isXatziabatisMusicLoad) {
				this.XatziabatisPlugin.Init (null);
				this.isXatziabatisMusicLoad = true;
				
				
			} else {
				this.XatziabatisPlugin.Prepare();
				if(this.XatziabatisPlugin.GetDuration()==0)
				{
					this.isXatziabatisMusicLoad=false;
					return;
				}
				
				this.XatziabatisPlugin.Start ();
				
			}
		} else if (isMorfoniosActive) {
			if (!this.isMorfoniosMusicLoad) {
				this.MorfoniosPlugin.Init (null);
				this.isMorfoniosMusicLoad = true;
				
				
			} else {
				this.MorfoniosPlugin.Prepare();
				if(this.MorfoniosPlugin.GetDuration()==0)
				{
					this.isMorfoniosMusicLoad=false;
					return;
				}
				
				this.MorfoniosPlugin.Start ();
				
			}
		} else if (isKolitiriActive) {
			if (!this.isKolitiriMusicLoad) {
				this.KolitiriPlugin.Init (null);
				this.isKolitiriMusicLoad = true;
				
				
			} else {
				this.KolitiriPlugin.Prepare();
				if(this.KolitiriPlugin.GetDuration()==0)
				{
					this.isKolitiriMusicLoad=false;
					return;
				}
				
				this.KolitiriPlugin.Start ();
				
			}
		} else if (isKopritisActive) {
			if (!this.isKopritisMusicLoad) {
				this.KopritisPlugin.Init (null);
				this.isKopritisMusicLoad = true;
				
				
			} else {
				this.KopritisPlugin.Prepare();
				if(this.KopritisPlugin.GetDuration()==0)
				{
					this.isKopritisMusicLoad=false;
					return;
				}
				
				this.KopritisPlugin.Start ();
				
			}
		} else if (isMirigkokosActive) {
			if (!this.isMirigkokosMusicLoad) {
				this.MirigkokosPlugin.Init (null);
				this.isMirigkokosMusicLoad = true;
				
				
			} else {
				this.MirigkokosPlugin.Prepare();
				if(this.MirigkokosPlugin.GetDuration()==0)
				{
					this.isMirigkokosMusicLoad=false;
					return;
				}
				
				this.MirigkokosPlugin.Start ();
				
			}
		} else if (isXanoumisaActive) {
			if (!this.isXanoumisaMusicLoad) {
				this.XanoumisaPlugin.Init (null);
				this.isXanoumisaMusicLoad = true;
				
				
			} else {
				this.XanoumisaPlugin.Prepare();
				if(this.XanoumisaPlugin.GetDuration()==0)
				{
					this.isXanoumisaMusicLoad=false;
					return;
				}
				
				this.XanoumisaPlugin.Start ();
				
			}
		} else if (isPasasActive) {
			if (!this.isPasasMusicLoad) {
				this.PasasPlugin.Init (null);
				this.isPasasMusicLoad = true;
				
				
			} else {
				this.PasasPlugin.Prepare();
				if(this.PasasPlugin.GetDuration()==0)
				{
					this.isPasasMusicLoad=false;
					return;
				}
				
				this.PasasPlugin.Start ();
				
			}
		} else if (isMpeisActive) {
			if (!this.isMpeisMusicLoad) {
				this.MpeisPlugin.Init (null);
				this.isMpeisMusicLoad = true;
				
				
			} else {
				this.MpeisPlugin.Prepare();
				if(this.MpeisPlugin.GetDuration()==0)
				{
					this.isMpeisMusicLoad=false;
					return;
				}
				
				this.MpeisPlugin.Start ();
				
			}
		} else if (isEbraiosActive) {
			if (!this.isEbraiosMusicLoad) {
				this.EbraiosPlugin.Init (null);
				this.isEbraiosMusicLoad = true;
				
				
			} else {
				this.EbraiosPlugin.Prepare();
				if(this.EbraiosPlugin.GetDuration()==0)
				{
					this.isEbraiosMusicLoad=false;
					return;
				}
				
				this.EbraiosPlugin.Start ();
				
			}
		} else if (isBeligkekasActive) {
			if (!this.isBeligkekasMusicLoad) {
				this.BeligkekasPlugin.Init (null);
				this.isBeligkekasMusicLoad = true;
				
				
			} else {
				this.BeligkekasPlugin.Prepare();
				if(this.BeligkekasPlugin.GetDuration()==0)
				{
					this.isBeligkekasMusicLoad=false;
					return;
				}
				
				this.BeligkekasPlugin.Start ();
				
			}
		}else if (isMparmpaGiorgosActive) {
			// This is the last branch of the chain. With no character selected, the method falls
			// through and does nothing.
			if (!this.isMparmpaGiorgosMusicLoad) {
				this.MparmpaGiorgosPlugin.Init (null);
				this.isMparmpaGiorgosMusicLoad = true;
				
				
			} else {
				this.MparmpaGiorgosPlugin.Prepare();
				if(this.MparmpaGiorgosPlugin.GetDuration()==0)
				{
					this.isMparmpaGiorgosMusicLoad=false;
					return;
				}
				
				this.MparmpaGiorgosPlugin.Start ();
				
			}
		}
	}
	/// <summary>
	/// Creates twelve separate AudioPlugin components on this GameObject, one per character. Every
	/// method above dereferences these fields, so they must not be called before this Start.
	/// </summary>
	void Start () {

		imageComponent = GetComponent<Image> ();
		// The button shows no face until the first SetCurrentFace call.
		imageComponent.sprite = null;
		karagiozisPlugin = gameObject.AddComponent<AudioPlugin> ();
		XatziabatisPlugin = gameObject.AddComponent<AudioPlugin> ();
		MorfoniosPlugin = gameObject.AddComponent<AudioPlugin> ();
		KolitiriPlugin = gameObject.AddComponent<AudioPlugin> ();
		MirigkokosPlugin = gameObject.AddComponent<AudioPlugin> ();
		XanoumisaPlugin = gameObject.AddComponent<AudioPlugin> ();
		KopritisPlugin = gameObject.AddComponent<AudioPlugin> ();
		PasasPlugin = gameObject.AddComponent<AudioPlugin> ();
		MpeisPlugin = gameObject.AddComponent<AudioPlugin> ();
		EbraiosPlugin = gameObject.AddComponent<AudioPlugin> ();
		BeligkekasPlugin = gameObject.AddComponent<AudioPlugin> ();
		MparmpaGiorgosPlugin = gameObject.AddComponent<AudioPlugin> ();
	}
	
	/// <summary>
	/// Replaces the Image sprite with the face passed by the touched figure's script.
	/// </summary>
	public void SetCurrentFace (Sprite curFace) {
		
		imageComponent.sprite = curFace;
	}
}
