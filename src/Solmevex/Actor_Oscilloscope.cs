/*
 * Draws a live waveform into one texture and a fixed dashed target into another, and sets complete
 * once they match. OnTriggerChange reads the first four triggers as God_Knob snap states and gives
 * each changed knob a target weight; Update blends the four weights toward their targets and
 * redraws. Each draw sums four fixed shapes, built once, into one row per column. Every two
 * seconds of scrolling the live and target rows are compared, and a full match stops blending and
 * scrolling.
 */
using UnityEngine;

namespace Solmevex
{
	public class Actor_Oscilloscope : Internal_Actor {

		/// <summary>
		/// Size both textures and every per-column array; read only in OnStart.
		/// </summary>
		public int width = 500;
		public int height = 100;
		
		public Color backgroundColor = Color.black;
		public Color waveformColor = Color.red;

		public Color targetWaveformColor = Color.green;
		public Color targetBackgroundColor = new Color(0f,0f,0f,0f);

		public int targetWaveform1 = 1;
		public int targetWaveform2 = 1;
		public int targetWaveform3 = 1;
		public int targetWaveform4 = 1;
		
		private float weight_1;
		private float weight_2;
		private float weight_3;
		private float weight_4;
		private float maxWeight = 0.3f;

		public float blendTime = 0.3f;
		private bool calculated = false;

		/// <summary>
		/// Index k belongs to trigger k and weight_(k+1): weightTimers holds blend time left (0
		/// means idle), updateTimers the time since the last step, startWeights and targetWeights
		/// the two ends of the blend.
		/// </summary>
		private int [] knobStates;
		private float [] weightTimers;
		private float [] updateTimers;
		private float [] startWeights;
		private float [] targetWeights;

		Texture2D renderTexture;
		Texture2D targetRenderTexture;
		public bool complete =false;
		
		
		
		Color [] blank;
		Color [] targetBlank;
		
		
		Texture2D texture;
		
		float [] signal1;
		float [] signal2;
		float [] signal3;
		float [] signal4;
		
		int [] resultantSignal;
		int [] targetSignal;
		
		float offset;

		protected override void OnStart () {
			base.OnStart ();
			
			
			renderTexture = new Texture2D (width, height);
			targetRenderTexture = new Texture2D (width, height);
			
			
			renderer.materials  [0].SetTexture ("_MainTex", renderTexture);
			renderer.materials [1].SetTexture ("_MainTex", targetRenderTexture);
			
			blank = new Color [width * height];
			targetBlank = new Color [width * height];


			knobStates = new int [4];
			weightTimers = new float[4];
			updateTimers = new float[4];
			startWeights = new float[4];	
			targetWeights = new float[4];	
			
			signal1 = new float[width];
			signal2 = new float[width];
			signal3 = new float[width];
			signal4 = new float[width];
			
			resultantSignal = new int [width];
			targetSignal = new int [width];

			weight_1 = 0;
			weight_2 = 0;
			weight_3 = 0;
			weight_4 = 0;

			for (int i = 0; i < blank.Length; i++) {
							blank[i] = backgroundColor;
							targetBlank[i] = targetBackgroundColor;
						}
			
			// knobStates starts at 0, so each knob not at state 0 begins a blend from weight 0;
			// with fewer than four triggers nothing is read.
			OnTriggerChange (activation.triggers [0]);
			
			UpdateOscilloscope ();
		}
		
		void Update()
		{

			if (complete == false) {
		
					if (weightTimers [0] != 0) {
						updateTimers [0] += Time.deltaTime;
						// With blendTime 0.3 a step fires after more than 0.06 s, subtracts the
						// elapsed time from the time left and adds (target - start) / 5. Once
						// under 0.01 s remains the weight is set exactly to its target, absorbing
						// truncated or extra steps.
						if (updateTimers [0] > blendTime / 5) {
							weightTimers [0] -= updateTimers [0];
							updateTimers [0] = 0;
							weight_1 += (targetWeights [0] - startWeights [0]) / 5;
							Mathf.Clamp (weight_1, -maxWeight, maxWeight);
							UpdateOscilloscope ();
						}
						if (weightTimers [0] <= 0.01f) {
							weightTimers [0] = 0;
							weight_1 = targetWeights [0];
							UpdateOscilloscope ();
						}		
					}



					if (weightTimers [1] != 0) {
						updateTimers [1] += Time.deltaTime;
						if (updateTimers [1] > blendTime / 5) {
							weightTimers [1] -= updateTimers [1];
							updateTimers [1] = 0;
							weight_2 += (targetWeights [1] - startWeights [1]) / 5;
							Mathf.Clamp (weight_2, -maxWeight, maxWeight);
							UpdateOscilloscope ();
						}
						if (weightTimers [1] <= 0.01f) {
							weightTimers [1] = 0;
							weight_2 = targetWeights [1];
							UpdateOscilloscope ();
						}		
					}


					if (weightTimers [2] != 0) {
						updateTimers [2] += Time.deltaTime;
						if (updateTimers [2] > blendTime / 5) {
							weightTimers [2] -= updateTimers [2];
							updateTimers [2] = 0;
							weight_3 += (targetWeights [2] - startWeights [2]) / 5;
							Mathf.Clamp (weight_3, -maxWeight, maxWeight);
							UpdateOscilloscope ();
						}
						if (weightTimers [2] <= 0.01f) {
							weightTimers [2] = 0;
							weight_3 = targetWeights [2];
							UpdateOscilloscope ();
						}		
					}

				
					if (weightTimers [3] != 0) {
						updateTimers [3] += Time.deltaTime;
						if (updateTimers [3] > blendTime / 5) {
							weightTimers [3] -= updateTimers [3];
							updateTimers [3] = 0;
							weight_4 += (targetWeights [3] - startWeights [3]) / 5;
							Mathf.Clamp (weight_4, -maxWeight, maxWeight);
							UpdateOscilloscope ();
						}
						if (weightTimers [3] <= 0.01f) {
							weightTimers [3] = 0;
							weight_4 = targetWeights [3];
							UpdateOscilloscope ();
						}		
					}


			
			// Half a texture width per second, so the wrap and CheckMatch come every two seconds.
			offset += Time.deltaTime / 2;
			
					if (offset > 1) {
							offset = offset - 1;

							CheckMatch ();
						

						// Zeroing here lets the SetTextureOffset below leave the texture
						// unshifted, as later frames skip this whole block.
						if(complete == true)
						{
							offset = 0;
						}
					}
			
			
			renderer.material.SetTextureOffset ("_MainTex", new Vector2 (offset, 0));
			
			}
		}

		/// <summary>
		/// Any differing column returns early. Both rows come from the same int formula, so they
		/// match when every weight has settled on the value the target uses.
		/// </summary>
		void CheckMatch ()
		{


			for (int i =0; i < width; i++) {

						if(!Mathf.Approximately (resultantSignal [i],  targetSignal [i] ) )
						{
							return;

						}
				
						


				}

			complete = true;

		}
		
		/// <summary>
		/// Needs at least four triggers, each a God_Knob. A new blend starts from the weight's
		/// current value, so a knob turned mid-blend continues from wherever its weight is.
		/// </summary>
		public override void OnTriggerChange (Internal_Trigger trigger)
		{
		
			
			base.OnTriggerChange (trigger);
			
			if( activation.triggers.Length < 4){
				return;
			}

			// Every knob whose snap state differs from the stored one starts its blend.
			if((activation.triggers[0] as God_Knob).snap.currentSnapState != knobStates[0]) {
			
				weightTimers[0] = blendTime;
				knobStates[0] = (activation.triggers[0]  as God_Knob).snap.currentSnapState;
				// The inner division is in ints: 5 snap states give divisor 2, so with maxWeight
				// 0.3 state 1 maps to 0.15 and state 2 to 0.3; 4 states give divisor 1, so state 3
				// maps to 0.9.
				targetWeights[0] = (float)knobStates[0] / (((activation.triggers[0]  as God_Knob).snap.snapStatesCount -1 ) / 2)*maxWeight;
				startWeights[0] = weight_1;
			}
			if((activation.triggers[1] as God_Knob).snap.currentSnapState != knobStates[1]) {
				
				weightTimers[1] = blendTime;
				knobStates[1] = (activation.triggers[1]  as God_Knob).snap.currentSnapState;
				targetWeights[1] = (float)knobStates[1] / (((activation.triggers[1]  as God_Knob).snap.snapStatesCount - 1) / 2)*maxWeight;
				startWeights[1] = weight_2;
			}
			if((activation.triggers[2] as God_Knob).snap.currentSnapState != knobStates[2]) {
				
				weightTimers[2] = blendTime;
				knobStates[2] = (activation.triggers[2]  as God_Knob).snap.currentSnapState;
				targetWeights[2] = (float)knobStates[2] / (((activation.triggers[2]  as God_Knob).snap.snapStatesCount - 1) / 2)*maxWeight;
				startWeights[2] = weight_3;
			}
			if((activation.triggers[3] as God_Knob).snap.currentSnapState != knobStates[3]) {
				
				weightTimers[3] = blendTime;
				knobStates[3] = (activation.triggers[3]  as God_Knob).snap.currentSnapState;
				targetWeights[3] = (float)knobStates[3] / (((activation.triggers[3]  as God_Knob).snap.snapStatesCount - 1) / 2)*maxWeight;
				startWeights[3] = weight_4;
			}
			Debug.Log ("'" + weight_1 +"', " + weight_2 + "', " + weight_3 + "', " + weight_4 + "', ");
			UpdateOscilloscope ();
		}
		
		private void UpdateOscilloscope ()
		{
			
			
			
			
			GetCurWave ();
			
			
			
		}
		
		
		/// <summary>
		/// The first call also builds the four signals and draws the target, setting the weights
		/// from targetWaveform1 to targetWaveform4 for that and then back to 0.
		/// </summary>
		void GetCurWave ()
		{

			renderTexture.SetPixels (blank);
			
			
		
			
			if (calculated == false) {
				targetRenderTexture.SetPixels (targetBlank);
				
				CalculateSignals ();
				
				for (int i =0; i < width; i++) {
					weight_1 =(float) targetWaveform1 / (((activation.triggers[0] as God_Knob).snap.snapStatesCount -1 ) / 2)*maxWeight;
					weight_2 = (float)targetWaveform2 / (((activation.triggers[1]  as God_Knob).snap.snapStatesCount -1 ) / 2)*maxWeight;
					weight_3 = (float)targetWaveform3 / (((activation.triggers[2] as God_Knob).snap.snapStatesCount -1 ) / 2)*maxWeight;
					weight_4 = (float)targetWaveform4 / (((activation.triggers[3] as God_Knob).snap.snapStatesCount -1 ) / 2)*maxWeight;
					// Row = w1*s1 + w2*s2 + 0.5*w3*s3 + w4*s4 - height/2, truncated; with height
					// 100 and all weights 0 every row is -50.
					targetSignal [i] = (int)(signal1 [i] * weight_1  
				                                  + signal2 [i] * weight_2 
				                                  + signal3 [i] * weight_3 * 0.5f 
				                                  + signal4 [i] * weight_4 
				                                  - height / 2);
					// Only columns with i % 24 below 12 are drawn, 12 on and 12 off; each trace is
					// three rows thick.
					if (i % 24 < 12) {
						targetRenderTexture.SetPixel (i, targetSignal [i], targetWaveformColor);
						targetRenderTexture.SetPixel (i, targetSignal [i] + 1, targetWaveformColor);
						targetRenderTexture.SetPixel (i, targetSignal [i] + 2, targetWaveformColor);

						// A nonzero weight_3 adds a copy mirrored at row -y, so a row of -30 also
						// draws at 30.
						if(Mathf.Abs(weight_3) > 0)
						{
							targetRenderTexture.SetPixel (i, -targetSignal [i], targetWaveformColor);
							targetRenderTexture.SetPixel (i, -targetSignal [i] + 1, targetWaveformColor);
							targetRenderTexture.SetPixel (i, -targetSignal [i] + 2, targetWaveformColor);
						}


					}
				}
				
				
				targetRenderTexture.Apply ();

				calculated = true;

				weight_1 = 0;
				weight_2 = 0;
				weight_3 = 0;
				weight_4 = 0;
			}
			
			for (int i =0; i < width; i++) {
				resultantSignal [i] = (int)(signal1 [i] * weight_1  
				                            + signal2 [i] * weight_2 
				                            + signal3 [i] * weight_3 * 0.5f 
				                            + signal4 [i] * weight_4 
				                            - height / 2);
				renderTexture.SetPixel (i, resultantSignal [i], waveformColor);
				renderTexture.SetPixel (i, resultantSignal [i] + 1, waveformColor);
				renderTexture.SetPixel (i, resultantSignal [i] + 2, waveformColor);

				if(Mathf.Abs(weight_3) > 0)
				{
					renderTexture.SetPixel (i, -resultantSignal [i], waveformColor);
					renderTexture.SetPixel (i, -resultantSignal [i] + 1, waveformColor);
					renderTexture.SetPixel (i, -resultantSignal [i] + 2, waveformColor);
				}
			}
			
			renderTexture.Apply ();
		}
		
		private void CalculateSignals ()
		{
			CalculateSignal1 ();
			CalculateSignal2 ();
			CalculateSignal3 ();
			CalculateSignal4 ();
		}
		
		/// <summary>
		/// Triangle over the middle half, zero elsewhere. With width 500 and height 100, dx = 50 /
		/// 500 * 4 = 0.4: it rises from 0 at column 125 to about 50 at column 250, then falls to 0
		/// by column 374.
		/// </summary>
		private void CalculateSignal1 ()
		{
			
			int amplitude = height / 2;
			
			float dx = (float)amplitude / width * 4;
			
			float counter = 0;
			
			
			for (int i = width / 4; i < width / 2; i++) {
				signal1 [i] = (int)counter;
				counter = counter + dx;
				
			}
			
			for (int i = width / 2; i < 3 * width / 4; i++) {
				signal1 [i] = (int)counter;
				counter = counter - dx;
				
			}
			
		}
		
		/// <summary>
		/// Mirror of signal1, so signal1 must be computed first.
		/// </summary>
		private void CalculateSignal2 ()
		{
			for (int i =0; i < width; i++) {
				
				
				signal2 [i] = -signal1 [i];
				
			}
		}
		
		/// <summary>
		/// Half circle of radius r = width/4 centred at width/2: a column k away gets sqrt(r*r -
		/// k*k), so with width 500 the centre is 125 and column 374 is 15. The second loop walks
		/// left and rewrites the centre with the same value.
		/// </summary>
		private void CalculateSignal3 ()
		{
			int counter = 0;
			
			for (int i = width / 2; i < 3 * width / 4; i++) {
				
				signal3 [i] = (int)Mathf.Sqrt ((width / 4) * (width / 4) - counter * counter);
				counter++;
				
			}
			
			
			counter = 0;
			
			
			for (int i = width / 2; i > width / 4; i--) {
				signal3 [i] = (int)Mathf.Sqrt ((width / 4) * (width / 4) - counter * counter);
				counter++;
				
			}
			
		}
		
		/// <summary>
		/// Sine of amplitude height/4, 25 for height 100, over the middle half.
		/// </summary>
		private void CalculateSignal4 ()
		{
			for (int i = width / 4; i < 3 * width / 4; i++) {
				signal4 [i] = Mathf.Sin (i / 39.788734f) * height / 4;
			}
		}
	}
}
