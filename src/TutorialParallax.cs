/*
 * Mouse parallax for the tutorial layer. Start takes half the current screen's parallax shift and
 * rests at the current step's position. DoUpdate moves the object against the mouse offset from
 * screen centre.
 */
using UnityEngine;

public class TutorialParallax : MouseParallax
{	
	public override void Start()
	{
		m_maxShift = Tutorial.instance.tutorialWindow.currentScreen.GetComponent<MouseParallax>().m_maxShift / 2;
		
		Vector3 startPosition = Vector3.zero;
		if(Tutorial.instance.GetCurrentStep() != null)
		{
			startPosition = new Vector3(Tutorial.instance.GetCurrentStep().position.x, Tutorial.instance.GetCurrentStep().position.y, 0);
		}
		
		m_startPositions[gameObject] = startPosition;
	}
	  
	public override void DoUpdate(float timeDelta)
	{
		Vector2 mousePosition = Vector2.zero;
		mousePosition.x = Mathf.Clamp(App.mousePosition2D.x, 0, App.ScreenWidth);
		mousePosition.y = Mathf.Clamp(App.mousePosition2D.y, 0, App.ScreenHeight);
		   
		Vector2 absoluteCentralDir = mousePosition - new Vector2(App.ScreenWidth / 2, App.ScreenHeight / 2); // direction from central point of screen to mouse position
		   
		if(gameObject != null && m_startPositions.ContainsKey(gameObject))
		{
			Vector2 parallaxVector = new Vector2(absoluteCentralDir.x / App.ScreenWidth, absoluteCentralDir.y / App.ScreenHeight);
			// Example: mouse on the right edge gives parallaxVector.x 0.5, shifting left by half
			// of m_maxShift.x; the z of 6000 puts it at -6000.
			gameObject.transform.position = m_startPositions[gameObject] - new Vector3(parallaxVector.x * m_maxShift.x, parallaxVector.y * m_maxShift.y, 6000);
		}
	}
	
	public override void Destroy()
	{
		UnityEngine.Object.Destroy(this);
	}
}
