/*
 * Moves the object back and forth forever between its start position and endpoint at a steady
 * speed. Start records the start point, the time and the path length; each Update turns elapsed
 * time into a fraction of the path and lerps forward or backward depending on journeyTrigger.
 */
using UnityEngine;

public class CameraJourneyScript : MonoBehaviour {
	private Vector3 startpoint; //Начальная позиция камеры
	public Vector3 endpoint; //Конечная позиция камеры
	private float journeyStartTime; //Запоминаем время для расчета пройденной дистанции
	private float journeyLength; //Длина пути
	public float journeySpeed = 1.0f; //Скорость
	private bool journeyTrigger = true; //Триггер - переключаем, когда камера закончила движение, чтобы двигаться в обратную сторону
	
	
	
	void Start () {
		startpoint = transform.position;
		journeyStartTime = Time.time;
		// The time for one leg is journeyLength / journeySpeed; for example, a length of 10 at
		// speed 2 takes 5 seconds.
		journeyLength = Vector3.Distance(startpoint, endpoint);
	}
	
	void Update () {

		//Рассчитываем пройденный путь по времени с начала движения и скорости
		float distCovered = (Time.time - journeyStartTime) * journeySpeed;
		//Деля пройденное расстояние на длину пути, получаем долю пройденной дистанции: значение 1 - это 100% пройденного пути
		float fracJourney = distCovered / journeyLength;
		
		//Камера бесконечно перемещается между начальной и конечной точками
		
		if (fracJourney >= 1.0f) {
			
			// Restarts the timer and reverses direction; this frame does not move the object, so
			// it stays where the last lerp left it, close to the end.
			journeyStartTime = Time.time;
			journeyTrigger = !journeyTrigger;
		}
		
		else {
			
			//Что должна делать камера (или другой зацикленный объект), пока длится движение
			// fracJourney - доля пройденного пути
			if (journeyTrigger){
				transform.position = Vector3.Lerp (startpoint, endpoint, fracJourney);
			}
			else{
				// Lerping from endpoint to start with the same fraction retraces the path in
				// reverse.
				transform.position = Vector3.Lerp (endpoint, startpoint, fracJourney);
			}
		}
		
		
	}
}
