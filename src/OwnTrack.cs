using UnityEngine;
using UnityEngine.SceneManagement;

public class OwnTrack : MonoBehaviour {

	public GameObject playb;  //кнопка воспр
	public GameObject Slider; // слайдер 
	public GameObject Label; //лейбл имени трэка
	public Texture Tex_stop; //текстура остановки 
	Texture Tex_play;  //текстура воспр
	
	Texture Tex_new;
	// Use this for initialization
	void Start () {  
        
			// Tex_play is taken from the button's starting texture, so it must start showing play.
			Tex_play=playb.GetComponent<UITexture>().mainTexture; //в старте получили текстуру По умолчанию воспр
			Slider.GetComponent<UISlider>().value=0f;//назначали переменной слайдер это слайдер на том зеленом заборе и назначили его в ноль 
		}
	
	// Update is called once per frame
	void Update () {
		// A row with no clip skips all updating.
		if(GetComponent<AudioSource>().clip!=null) //если есть клип
		{ 	if(GetComponent<AudioSource>().isPlaying) //если трэк воспроизводится то
			{
				if(playb.GetComponent<UITexture>().mainTexture!=Tex_stop) //и при этом кнопку трэка не опознали - текстура не окажется (в смысле опознан ток стоп)
				{
					playb.GetComponent<UITexture>().mainTexture=Tex_stop; // то меняем кнопку игру на стоп ( в смысле кнопка показывает стоп)
				}
				// Progress is time over length. 30 s into a 120 s clip gives 0.25.
				Slider.GetComponent<UISlider>().value= GetComponent<AudioSource>().time/GetComponent<AudioSource>().clip.length; //заставляет ЗЕЛЕНЫЙ слайдер двигаться при этом в значения от 0 до 1 ( получается длина проигрывания в секундах делит на длину самой дорожки)
			}
			else//если еще не проигрывается 
			{
				if(playb.GetComponent<UITexture>().mainTexture!=Tex_play)//но при этом кнопка показывает не ПЛЕЙ
				{
					playb.GetComponent<UITexture>().mainTexture=Tex_play; //меняем кнопку на ПЛЕЙ 
				}
				// Stopped within 0.01 s of the end counts as finished. The slider goes to 0 and
				// SeekSlider sets time to 0, so the next play starts over.
				if(GetComponent<AudioSource>().time>= GetComponent<AudioSource>().clip.length-0.01f)//если время песни прошло то
				{	
					Slider.GetComponent<UISlider>().value=0;//то вертаем слайдер на ноль
					SeekSlider(); //зачем не знаю
				}
				else //иначе 
				{
					// While stopped, time follows the slider, so a drag chooses where Play begins.
					SeekSlider();// двигаем слайдер если это сказать так )
				}
			}
		}
	}
	public void OnPressBut() //метод на нажатие кнопки
	{
		if(GetComponent<AudioSource>().isPlaying) //если трэк уже воспроизводится то
		{//тогда.....
			GetComponent<AudioSource>().Stop(); //стоп и надпись на восстановление если была 
		}//иначе 
		else
		{
			// Stops every source tagged "demos", so rows need that tag to be stopped when another
			// starts.
			foreach(GameObject demo in GameObject.FindGameObjectsWithTag("demos"))//проходим по всем объектам с тегом демос
			{//и в каждом
				if(demo.GetComponent<AudioSource>()) //ищем наличие аудио саурса 
				{//при наличие 
					demo.GetComponent<AudioSource>().Stop();//стопим
				}
			}
			GetComponent<AudioSource>().Play();//воспроизводим таковой
		}
	}
	public void SeekSlider()//метод имени перемотки
	{//проходим
		// Time is length times slider value. 0.5 on a 120 s clip gives 60 s.
		GetComponent<AudioSource>().time=GetComponent<AudioSource>().clip.length*Slider.GetComponent<UISlider>().value; // сравнинием пройденное значение------------ как бы угадать время
	}
}
