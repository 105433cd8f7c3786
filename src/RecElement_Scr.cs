/*
 * Each row plays one saved recording, whose name and file path are stored in PlayerPrefs under
 * keys that end in the row's index. SetNum binds that index and sets the label, or destroys the
 * row if no name is stored. Play either stops playback, or stops every sound tagged "demos" and
 * starts a coroutine that loads the file and plays it from the slider's position. Each frame,
 * Update keeps the slider in step with playback and queues a button texture that FixedUpdate then
 * applies. Delete stops playback and hands the index to the panel.
 */
using UnityEngine;
using System.Collections;

public class RecElement_Scr : MonoBehaviour 
{
		
		private int Num;
		public GameObject	Obj_play_button;
		public GameObject	Slider;
		public GameObject	pathLabel;
		public Texture		Tex_stop;
					private Texture		Tex_play;
					private Texture		Tex_new;

		// Use this for initialization
		void Start () 
		{
				// The button's starting texture is kept so Update can switch back to it when
				// playback stops.
				Tex_play = Obj_play_button.GetComponent<UITexture>().mainTexture;
				transform.FindChild("Slider").GetComponent<UISlider>().value = 0;
		}
		
		void FixedUpdate () 
		{
			// Update only queues a texture change; it is applied here, then cleared so it is
			// applied once.
			if(Tex_new != null)
			{
					Obj_play_button.GetComponent<UITexture>().mainTexture = Tex_new;
					Tex_new = null;
			}
		}
		
		void Update () 
		{
				if(GetComponent<AudioSource>().clip != null)
				{
							if(GetComponent<AudioSource>().isPlaying)
							{
										if(Obj_play_button.GetComponent<UITexture>().mainTexture != Tex_stop)
										{
												Tex_new = Tex_stop;
										}
										// The slider shows progress as a fraction of the clip: 3 s
										// into a 12 s clip gives 0.25.
										transform.FindChild("Slider").GetComponent<UISlider>().value = GetComponent<AudioSource>().time/GetComponent<AudioSource>().clip.length;										
							}
							else
							{
									if(Obj_play_button.GetComponent<UITexture>().mainTexture != Tex_play)
									{
											Tex_new = Tex_play;
									}
									// A clip within 0.01 s of its end counts as finished, so the
									// slider and playback position go back to the start.
									// Otherwise, while stopped, the playback position follows the
									// slider each frame.
									if(GetComponent<AudioSource>().time >= GetComponent<AudioSource>().clip.length - 0.01f)
									{
												transform.FindChild("Slider").GetComponent<UISlider>().value = 0;
												SeekSlider();
									}
									
									else
									{
										SeekSlider();
									}
							}
				}
		}
		
		public void Play()
		{
				
				if(GetComponent<AudioSource>().isPlaying)
				{
						GetComponent<AudioSource>().Stop();
				}
				else
				{

						foreach(GameObject SamplesGO in GameObject.FindGameObjectsWithTag("demos")) 
						{
								if(SamplesGO.GetComponent<AudioSource>())
								{
										SamplesGO.GetComponent<AudioSource>().Stop();
								}
						}				
				
										// If no file exists at the stored path, nothing is loaded
										// and nothing plays.
										string path = PlayerPrefs.GetString("SavedSamplePath_"+Num);
										if(System.IO.File.Exists(path))
										{
												StartCoroutine(LoadAudioFile(path));
										}
				}
			
		}

		public void Delete()
		{
				if(GetComponent<AudioSource>().isPlaying)
				{
						GetComponent<AudioSource>().Stop();
				}
				// The panel is taken from this row's grandparent; it deletes the file, shifts the
				// stored keys and renumbers the rows.
				transform.parent.parent.GetComponent<RecPanel_Scr>().DeleteElement(Num);
		}

		public void SeekSlider()
		{
				if(GetComponent<AudioSource>().clip != null)
				{
						// A 12 s clip with the slider at 0.5 seeks to 6 s.
						GetComponent<AudioSource>().time = GetComponent<AudioSource>().clip.length * Slider.GetComponent<UISlider>().value;
				}
		}

		
		public void SetNum(int N)
		{
				if(GetComponent<AudioSource>().isPlaying)
				{
						GetComponent<AudioSource>().Stop();
				}
				Num = N;
		
				// A missing name key means the index is past the end of the saved list, so the row
				// removes itself.
				if(PlayerPrefs.HasKey("SavedSampleName_"+Num))
				{
						transform.FindChild("Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("SavedSampleName_"+Num);
				}
				else
				{
						Destroy(gameObject);
				}
		}
		
		
		
		IEnumerator LoadAudioFile(string path)
		{
			
		
				AudioClip new_clip = null;
			
				string type = string.Empty;
				for(int i = path.Length-3; i < (path.Length) ; i++)
				{
						type += path[i];
				}
			
						// Three URL prefixes are tried in turn. Each error is logged, and the clip
						// is used only if one of the loads succeeds.
						WWW www = new WWW("file: //"+path);
						yield return www;
			
						if(www.error != null)
						{
								Debug.Log(www.error);
								www = new WWW("file://"+path);
								yield return www;
								if(www.error != null)
								{
										Debug.Log(www.error);
										www = new WWW("file:///"+path);
										yield return www;
										if(www.error != null)
										{										
												Debug.Log(www.error);
										}
								}
						}
			
						if(www.error == null)
						{

						// The file is first read as a streamed WAV; if that gives a zero-length
						// clip, it is read again without streaming.
						new_clip = www.GetAudioClip(false,true,AudioType.WAV);
						if(new_clip.length == 0)
						{
							new_clip = www.GetAudioClip(false,false,AudioType.WAV);
						}
		
						if(www.progress == 1) 
						{
						
								transform.GetComponent<AudioSource>().clip = new_clip;
								// Playback starts where the slider points, so a position chosen
								// while stopped is kept.
								GetComponent<AudioSource>().time = GetComponent<AudioSource>().clip.length * Slider.GetComponent<UISlider>().value;
								transform.GetComponent<AudioSource>().Play ();
					
							www = null;
							Resources.UnloadUnusedAssets();
						}
						
		
						}
					
					
		}
		
		




}
