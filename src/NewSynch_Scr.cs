using UnityEngine;

public class NewSynch_Scr : MonoBehaviour {

	public	GameObject Obj_preset;// с целью прямого доступа в самый девич из кнопки делаем отсылку к первоначальному префабу 
	public	GameObject GyroObject; //отсылка к объекту гироскуп дабы заактивафть его повторно 
	public	Texture Tex_on;//текстура кнопки синка когда он включен
	public	Texture Tex_off; //текстура когда он выключен
	
	void Start () {
        
		// Tex_off is whatever texture shows at start, so the button must start in the off state
		// for OnClick to read it right.
		Tex_off=GetComponent<UITexture>().mainTexture;//в начале получаем начальнвую текстуру синхронно
    }
	
	void OnClick()
	{
		if(GetComponent<UITexture>().mainTexture == Tex_off)//если текстура выключена 
		{
			// Fixed child path. Reorder the children and this reaches the wrong object.
			if(transform.GetChild(0).transform.GetChild(1).transform.GetChild(0).gameObject.activeSelf)
			{
				///если вложенный элемент активен - оживляем кнопку прицела 
				transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
			}
			transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
			GetComponent<UITexture>().mainTexture=Tex_on;//включаем текстуру на ON
			Camera.main.GetComponent<Mixer>().gyro=true; //а также тригерим скрипт Mixer путем врубания джаироскопа 
			// oncegyro is set true both when turning on and when turning off.
			Camera.main.GetComponent<Mixer>().oncegyro=true;//и запускаем триггер на звуке
			Debug.Log("ali"); 
                 
        }  
		else//если ВКЛЮЧЕНО (ON)
		{
			//то же самое ток наоборот 
			transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
			GetComponent<UITexture>().mainTexture=Tex_off;
			Camera.main.GetComponent<Mixer>().gyro=false;
			Camera.main.GetComponent<Mixer>().oncegyro=true;
		}
	}
	
}
