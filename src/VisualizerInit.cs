/*
 * Draws a live spectrum of the audio listener as a grid of sprites cloned from a template child at
 * start. Each frame it reads 128 FFT bins per channel, keeps a decaying peak per bin, and averages
 * bins into V_ynum rows. Each row's average, clamped to 1, then lights up its V_xnum cells from
 * left to right.
 */
using System.Security.Permissions;
using UnityEngine;

public class VisualizerInit : MonoBehaviour {

    public Color C_down;
    public Color C_up;
    public float V_dark;
    public GameObject Obj_aud_list;
    
	private GameObject Obj_to_clone;
	private GameObject Obj_frame;
	/// <summary>
	/// Indexed [row, column], so V_ynum and V_xnum must each stay at 100 or below.
	/// </summary>
	private GameObject[,] Obj_clone = new GameObject[100, 100];

	private float[] Vm_darker = new float[100];
	private float[] numberleft = new float[numSamples];
	private float[] numberright = new float[numSamples];
	private float[] total = new float[numSamples];

	private bool isEnd;
	const int numSamples = 128;
	private int V_sources_num = 0;
	
	public int V_xnum = 1;
	public int V_ynum = 10;
	public float V_mnog = 1;
	public float V_max_freq = 0.75f;

	void Start () {
		Obj_to_clone = transform.FindChild("Visualizer_BG").FindChild( "Visualizer_element").gameObject;
		Obj_frame = transform.FindChild("Visualizer_BG").gameObject;
		
		InitHorGrid();

		// The template is destroyed after cloning so it is not drawn as a stray cell.
		Destroy(Obj_to_clone);
	}
	
	/// <summary>
	/// Linear interpolation at V_n / V_n_max. With V_n_max = 4, column 3 sits three quarters of the
	/// way to V_max, so the last column never quite reaches C_up.
	/// </summary>
	private float V_middle(float V_min, float V_max, int V_n, int V_n_max) {
		return V_min+(V_max-V_min)*V_n/V_n_max;
	}
	
	 void Update () {
		V_sources_num = 0;

		numberleft = null;
		numberright = null;

        if (Obj_aud_list != null)
        {
            V_sources_num++;
            numberleft = AudioListener.GetSpectrumData(numSamples, 0, FFTWindow.BlackmanHarris);
            numberright = AudioListener.GetSpectrumData(numSamples, 1, FFTWindow.BlackmanHarris);

        }

        if (V_sources_num != 0)
        {
            for (int i = 0; i < numSamples; i++)
            {
                // Higher bins are weighted by their index plus one, which lifts the naturally
                // weaker high frequencies. A falling input decays the stored peak by 5% per frame,
                // while a rising input replaces it at once.
                float temp_output = V_mnog * (numberleft[i] + numberright[i]) * (i + 1) / (V_sources_num);
                if (total[i] > temp_output)
                {
                    total[i] *= 0.95f;
                }
                if (total[i] < temp_output)
                {
                    total[i] = temp_output;
                }
            }

            int V_line = V_ynum;

            // Only the lowest V_max_freq share of bins is used. With the defaults, int(128 × 0.75)
            // = 96 bins over 10 rows gives 9.6 bins per row: row 0 averages bins 0 to 8, and row 1
            // averages bins 9 to 18.
            float V_FreqPart = (((int)(numSamples * V_max_freq)) / (float)V_line);
            for (int i = 0; i < V_line; i++)
            {
                int count = 0;
                float sum = 0;
                for (int j = (int)((V_FreqPart) * (i + 0)); j < (int)((V_FreqPart) * (i + 1)); j++)
                {
                    count++;
                    sum += total[j];
                }

                if (count == 0)
                {
                    sum = 0;
                }
                else
                {
                    sum /= count;
                }

                if (sum > 1)
                {
                    sum = 1;
                }

                VisHorGrid(i, sum);
            }
        }
    }
	
	private void InitHorGrid() {
        
		// Cells fill the frame between 1% margins. Each row's brightness peaks in the middle rows
		// and falls to V_dark at the top and bottom rows. For 10 rows, row 0 gets V_dark and row 4
		// gets V_dark plus eight ninths of the remaining brightness.
		var V_width = 0.98f / V_xnum;
		var V_height = 0.98f / V_ynum;

		for(int j = 0; j < V_xnum; j++) {
			for(int i = 0; i < V_ynum; i++) {
				GameObject clonedObject = Instantiate(Obj_to_clone, Vector3.zero, Quaternion.identity) as GameObject;
				clonedObject.transform.parent = Obj_frame.transform;
				
				clonedObject.transform.localScale = Vector3.one;
				clonedObject.GetComponent<UISprite>().SetAnchor(Obj_frame.transform);

				clonedObject.GetComponent<UISprite>().leftAnchor.relative = 0.01f + j * V_width;
				clonedObject.GetComponent<UISprite>().rightAnchor.relative = 0.01f + (j+1) * V_width;
				clonedObject.GetComponent<UISprite>().bottomAnchor.relative = 0.01f + i * V_height;
				clonedObject.GetComponent<UISprite>().topAnchor.relative = 0.01f + (i+1) * V_height;
				
				// Anchors are resolved once at start, so the grid does not re-layout when the
				// frame changes size later.
				clonedObject.GetComponent<UISprite>().updateAnchors = UIRect.AnchorUpdate.OnStart;
				
				float V_Dark_temp = 0;
				
				if(V_ynum!=1) {
					V_Dark_temp=V_dark+(1-V_dark)*(1-Mathf.Abs(V_ynum-1-i*2)/(float)(V_ynum-1));
				} else {
					V_Dark_temp = 1;
				}			
				
				clonedObject.GetComponent<UISprite>().color = new Vector4(V_middle(C_down.r, C_up.r, j, V_xnum)*V_Dark_temp,
				V_middle(C_down.g, C_up.g, j, V_xnum)*V_Dark_temp,
				V_middle(C_down.b, C_up.b, j, V_xnum)*V_Dark_temp,V_middle(C_down.a, C_up.a, j, V_xnum));
				
				clonedObject.GetComponent<UISprite>().alpha = 0;
				Obj_clone[i,j] = clonedObject;
			}
		}
	}

	/// <summary>
	/// Columns whose threshold (j+1)/V_xnum is reached are fully lit, the first column short of it
	/// gets a partial alpha, and the rest go dark. With 4 columns and a value of 0.6, columns 0 and
	/// 1 show 1, column 2 shows 0.6 − 0.5 × 0.6 = 0.3, and column 3 shows 0.
	/// </summary>
	private void VisHorGrid(int i, float V_value_sum) {
		isEnd = false;
		for(int j = 0; j < V_xnum; j++) {
			if(isEnd==false) {
				if(V_value_sum>=(float)(j+1)/(float)V_xnum) {
					Obj_clone[i,j].GetComponent<UISprite>().alpha = 1;
				} else {
					Obj_clone[i,j].GetComponent<UISprite>().alpha = V_value_sum-(float)j/(float)V_xnum*V_value_sum;
					isEnd = true;
				}
			} else {
					Obj_clone[i,j].GetComponent<UISprite>().alpha = 0;
			}
		}
	}
}
