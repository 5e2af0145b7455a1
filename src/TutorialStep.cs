/*
 * Models one tutorial step: a set of action objects, matched by responder or by name, that must
 * all be used. Use flags are kept in GameState under keys built from screen name, step text and
 * element name. Start reloads the flags, raises onFinish if every object is already used, then
 * raises onStart. OnElementAction marks a match, persists it and runs its action; once all are
 * used, Complete raises onFinish, delayed by a screen timer when timeToFinish is positive. Revert
 * clears flags and keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialStep
{
	public delegate void TutorialObjectHandler(TutorialStep step, TutorialStep.TutorialActionObject element);
	public delegate void TutorialStepEventHandler(TutorialStep step);

	public enum DisplayAction
	{
		None,
		Show,
		Hide,
		ShowAllArrows,
		HideAllArrows
	}
	
	public enum StepAction
	{
		None,
		Complete,
		AcivateAllResponders
	}
	
	public event TutorialObjectHandler onTutorialObjectAction;
	public event TutorialStepEventHandler onStart;
	public event TutorialStepEventHandler onFinish;
	
	private Screen m_screen;
	private float m_timeToFinish = 0;
	private List<Vector2> m_arrowsPos = new List<Vector2>();
	private HashSet<TutorialActionObject> m_availableObjects = new HashSet<TutorialActionObject>();	

	public class TutorialActionObject
	{		
		public MouseResponder element
		{
			get;
			set;
		}

		public DisplayAction displayAction
		{
			get;
			set;
		}
		
		public StepAction stepAction
		{
			get;
			set;
		}
		
		public bool alredyUsed
		{
			get;
			set;
		}
		
		public string elementName
		{
			get;
			set;
		}
	}
	
	public Screen screen
	{
		get { return m_screen; }
		set { m_screen = value; }
	}
	
	public float timeToFinish
	{
		get { return m_timeToFinish; }
		set { m_timeToFinish = value; }
	}
	
	public List<Vector2> arrowsPos
	{
		get { return m_arrowsPos; }
		set { m_arrowsPos = value; }
	}
	
	public HashSet<TutorialActionObject> availableObjects
	{
		get { return m_availableObjects; }
		set { m_availableObjects = value; }
	}
	
	public bool visible
	{
		get;
		set;
	}
	
	public string text
	{
		get;
		set;
	}
	
	public string actionText
	{
		get;
		set;
	}
	
	public int number
	{
		get;
		set;
	}
	
	public Vector2 position
	{
		get;
		set;
	}
	
	public TutorialStep()
	{
		visible = false;
		number = 0;
	}
	
	public void Start()
	{
		ValidateElementsState();
		
		// This path raises onFinish before onStart and without the timeToFinish delay.
		if (IsComplete())
			if (onFinish != null)
				onFinish(this);
		
		if(onStart != null)
		{
			onStart(this);
		}
	}
	
	private void ValidateElementsState()
	{
		foreach (var actionElement in m_availableObjects)
		{
			actionElement.alredyUsed = GameState.Has(GetGameStateName(actionElement));
		}
	}
	
	private bool IsComplete()
	{
		bool complete = true;
		foreach (var actionElement in m_availableObjects)
		{
			// An empty set counts as complete.
			if(!actionElement.alredyUsed)
			{
				complete = false;
			}
		}
		
		return complete;
	}

	private void Complete()
	{
		if (onFinish != null)
		{
			if (m_timeToFinish > 0 && m_screen != null)
			{
				m_screen.AddTimer(m_timeToFinish, (timer) => { onFinish(this); });
			}
			else
			{
				onFinish(this);
			}
		}
	}
	
	private void CheckCompleteness()
	{		
		if (IsComplete())
		{
			Complete();
		}
	}
	
	public void OnElementAction(MouseResponder element)
	{
		// Ignored while hidden, without a screen, or once the tutorial is complete;
		// GetGameStateName also needs m_screen.
		if (!visible || m_screen == null || Tutorial.isComplete) 
			return;
		
		foreach (var actionElement in m_availableObjects)
		{
			if (actionElement.element == element && !actionElement.alredyUsed)
			{				
				actionElement.alredyUsed = true;
				GameState.SetIfNot(GetGameStateName(actionElement), true);
				
				// Complete-type objects skip this check because RunAction marks everything and
				// checks itself; checking here as well could raise onFinish twice.
				if(actionElement.stepAction != StepAction.Complete)
				{					
					CheckCompleteness();
				}
				
				// For other objects the completeness check comes first, so onFinish can fire
				// before onTutorialObjectAction for the last object.
				RunAction(actionElement);							
			}
		}
	}
	
	public void OnElementAction(string elementName)
	{
		if (!visible || m_screen == null || Tutorial.isComplete) 
			return;
		
		foreach (var actionElement in m_availableObjects)
		{
			if (actionElement.elementName == elementName && !actionElement.alredyUsed)
			{				
				actionElement.alredyUsed = true;
				GameState.SetIfNot(GetGameStateName(actionElement), true);

				if(actionElement.stepAction != StepAction.Complete)
				{					
					CheckCompleteness();
				}
				
				RunAction(actionElement);							
			}
		}
	}
	
	private void RunAction(TutorialActionObject element)
	{		
		if (onTutorialObjectAction != null)
		{
			onTutorialObjectAction(this, element);
		}
		
		switch(element.stepAction)
		{
		case StepAction.Complete:
			// Marks and persists every object in the step, finishing it regardless of which ones
			// were used.
			foreach (var actionElement in m_availableObjects)
			{
				GameState.SetIfNot(GetGameStateName(actionElement), true);
				actionElement.alredyUsed = true;
			}			
			
			CheckCompleteness();
			break; 
		case StepAction.AcivateAllResponders:
			App.SetTargetResponder(null);
			break;
		default:
			break;
		}
	}
	
	public void Revert()
	{
		foreach (var actionElement in m_availableObjects)
		{
			actionElement.alredyUsed = false;
			GameState.Remove(GetGameStateName(actionElement));
		}
	}
	
	private string GetGameStateName(TutorialActionObject actionObject)
	{
		// Example: screen "map", text "intro", element "door" gives
		// "tutorial_map_intro_door_complete". A set responder's name wins over elementName.
		return string.Format("tutorial_{0}_{1}_{2}_complete", m_screen.name, text, actionObject.element != null ? actionObject.element.name : actionObject.elementName);
	}
	
	public TutorialActionObject GetTutorialObject(MouseResponder responder)
	{
		foreach (var tutorialTutorialActionObject in availableObjects)
		{
			if(tutorialTutorialActionObject.element == responder)
			{
				return tutorialTutorialActionObject;
			}
		}
		
		return null;
	}
	
	public TutorialActionObject GetTutorialObject(string elementName)
	{
		foreach (var tutorialTutorialActionObject in availableObjects)
		{
			if(tutorialTutorialActionObject.elementName == elementName)
			{
				return tutorialTutorialActionObject;
			}
		}
		
		return null;
	}
}
