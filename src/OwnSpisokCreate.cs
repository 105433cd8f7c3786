using UnityEngine;
using System.Linq; //использование методов linq для объектов в Unity
public class OwnSpisokCreate : MonoBehaviour {

	public GameObject Prefab_element; //префаб самого элемента песни
	public GameObject Pregab_element_new; //префаб самого элемента песни
	public GameObject RecordingPanel;
	GameObject Element;
	public AudioClip[] aclip; //массив наших сонгз что надо вывести 
	
	/// <summary>
	/// One row per clip in aclip. An empty array adds no rows, but the grid is still toggled.
	/// </summary>
	public void Lets () { //создаем метод для инрефнеса из центрального меню 
		GetComponent<UIGrid>().enabled=true; //зажигаем грид 
 		for(int i=0;i<aclip.Length;i++){ //в цикле проходим по 
			// True picks Prefab_element, false picks Pregab_element_new.
			if (changeskinbtn.stateSkin)
			{     
	           	Element = (GameObject)Instantiate(Prefab_element); // создаем префаб
			}
			else
			{
	            Element = (GameObject)Instantiate(Pregab_element_new);
			}
            // Parent is set first, so scale and position are relative to the grid.
            Element.transform.parent=transform; //из грида делаем отца для префабаov
            Element.transform.localScale=Vector3.one; //скайлуем
            Element.transform.localPosition=Vector3.zero;//позиции в локал
            Element.GetComponent<AudioSource>().clip=aclip[i]; // добавляем в инспектор аудиоклиз 
            // Both prefabs must keep the label at child 1 and the slider at child 2.
            Element.transform.GetChild(1).GetComponent<UILabel>().text =aclip[i].name; //присваиваем имя 
			Element.transform.GetChild(2).GetComponent<UIWidget>().depth=10;
			// Setting 1 and then 0 makes the value change even when it is already zero.
			Element.transform.GetChild(2).GetComponent<UISlider>().value=1f;  //некие приколы что б слайдер прокрутил вхолостую
			Element.transform.GetChild(2).GetComponent<UISlider>().value=0f;
		}
		// Toggled off and on once all rows exist.
		GetComponent<UIGrid>().enabled=false;  //портим грид 
		GetComponent<UIGrid>().enabled=true; //подаем грид в обрез 
	}	
}
