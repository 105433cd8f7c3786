/*
 * Builds a scrolling list with one row for each stored recording name, counted from index 0 up to
 * the first missing index. InitSpisok counts the stored names, creates rows from one of two
 * prefabs chosen by changeskinbtn.stateSkin, and numbers each row. It then parents the rows under
 * the first child, held in Anchor. DeleteElement removes the recording's file, shifts the higher
 * keys down by one, renumbers the rows and destroys the extra one. When there are more than 20
 * rows, InitSpisok deletes index 0.
 */
using UnityEngine;

public class RecPanel_Scr : MonoBehaviour 
{

		private GameObject	Anchor;
		[HideInInspector]
		public 		GameObject[]	Obj_elements = new GameObject[0];
		
		public		GameObject grid;
		
		public		GameObject	Prefab_element;
        public      GameObject  Pregab_element_new;
		public		GameObject	DirLabel;
		
	/// <summary>
	/// The folder that saved recordings are written to and deleted from.
	/// </summary>
	public static string Folder()
	{
				// The checks run in order and a later match wins: /sdcard/ beats
				// /storage/sdcard0/, which beats /storage/extSdCard/. The first path is used only
				// when none of them exists. A fixed subfolder is then appended to whichever base
				// was chosen.
				string _path;
				_path = "/mnt/sdcard/Music/DJ MIX PADS/";
				
				
				if(System.IO.Directory.Exists("/storage/extSdCard/"))
				{
				
					
						_path = "/storage/extSdCard/";
				}
				if(System.IO.Directory.Exists("/storage/sdcard0/"))
				{
				
					
						_path = "/storage/sdcard0/";
				}
				if(System.IO.Directory.Exists("/sdcard/"))
				{
				
					
						_path = "/sdcard/";
				}
				
						_path += "DJMIXPADS/";
				return _path;
	}
	
	public void DeleteElement(int Num)
	{
				string path = System.IO.Path.Combine(Folder(),PlayerPrefs.GetString("SavedSampleName_"+Num));
				
				if(System.IO.File.Exists(path))
				{
					
					
						System.IO.File.Delete(path);
				}
				
				// Later entries move down by one. For stored names 0 to 3, deleting 1 copies 2 to
				// 1 and 3 to 2, then deletes the name key at 3 because key 4 is missing. The loop
				// stops at index 100.
				for(int i = Num; i < 100; i++)
				{
						if(!PlayerPrefs.HasKey("SavedSampleName_"+(i+1)))
						{
								PlayerPrefs.DeleteKey("SavedSampleName_"+i);
								break;
						}
						
						string new_name = PlayerPrefs.GetString("SavedSampleName_"+(i+1));
						PlayerPrefs.SetString("SavedSampleName_"+i,new_name);
						
						new_name = PlayerPrefs.GetString("SavedSamplePath_"+(i+1));
						PlayerPrefs.SetString("SavedSamplePath_"+i,new_name);
				}
				
				int First = 0;
				// Rows get new numbers from 0. The first row whose index no longer has a name is
				// destroyed and the loop stops there.
				for(int i = 0; i < Obj_elements.Length; i++)
				{
					if(!PlayerPrefs.HasKey("SavedSampleName_"+i))
					{
							Destroy(Obj_elements[i]);
							First = i;
							break;
					}
				   Obj_elements[i].GetComponent<RecElement_Scr>().SetNum(i);
				   
				   
				}
			
				
				grid.GetComponent<UIGrid>().enabled = true;
				
	}
	
	public		void	ClearSpisok()
	{
		// Anchor is only assigned by InitSpisok, so this needs a prior InitSpisok call while the
		// first child was empty.
		if(transform.GetChild(0).transform.childCount != 0)
		{
				foreach (Transform child in Anchor.transform)
				{
								Destroy(child.gameObject);
				}
		}
	}
	
	public void InitSpisok(float V_anch_x = 0, float V_anch_y = 0)
	{
	
		// Anchor is stored only when the first child has no rows. Otherwise the rows under the
		// Anchor stored earlier are destroyed first.
		if(transform.GetChild(0).transform.childCount == 0)
		{
				Anchor = transform.GetChild(0).gameObject;
		}
		else
		{
				foreach (Transform child in Anchor.transform)
				{
								Destroy(child.gameObject);
				}
		}
		int Num = 0;
		// The count stops at the first missing index.
		while(PlayerPrefs.HasKey("SavedSampleName_"+Num))
		{
				Num++;
		}
		
		System.Array.Resize(ref Obj_elements, Num);

		if(Num > 0)
		{
				for(int i = 0; i < Obj_elements.Length; i++)
				{
                        GameObject ActualElement;
                        if(changeskinbtn.stateSkin)
                        {
                             ActualElement = (GameObject)Instantiate(Prefab_element);
                        }
                        else
                        {
                             ActualElement = (GameObject)Instantiate(Pregab_element_new);
                        }
					
						ActualElement.GetComponent<RecElement_Scr>().SetNum(i);
					
						Obj_elements[i] = ActualElement;
				}
			
				for(int i = 0; i < Obj_elements.Length; i++)
				{
						// Rows are parented in reverse order, highest index first.
						Obj_elements[Obj_elements.Length-1 - i].transform.parent = Anchor.transform;
						Obj_elements[Obj_elements.Length-1 - i].transform.localScale = Vector3.one;
			
						// Child 3 of each row is taken to be the slider. Its value is set to 1 and
						// then 0, so it ends at 0.
						Obj_elements[Obj_elements.Length-1 - i].transform.GetChild(3).GetComponent<UIWidget>().depth = 10;
						Obj_elements[Obj_elements.Length-1 - i].transform.GetChild(3).GetComponent<UISlider>().value = 1;
						Obj_elements[Obj_elements.Length-1 - i].transform.GetChild(3).GetComponent<UISlider>().value = 0;
				
				}
				

				
		}
		
			
	
		
			
		Anchor.transform.localPosition = Vector3.zero;
		
		// Only one entry, index 0, is removed per call, along with its file.
		if(Obj_elements.Length > 20)
		{
				DeleteElement(0);
		}
		
		
	}
	
	
	private float V_cur_slide;
	private float V_max_slide;
	
	
}
