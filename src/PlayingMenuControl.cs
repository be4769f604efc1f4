/*
 * Menu button handlers for pause, replay, quit and the shop. Panels are shown and hidden by
 * setting UIPanel alpha to 1 or 0, and pausing changes GameControl.gamestate and Time.timeScale
 * together.
 */
using UnityEngine;

public class PlayingMenuControl : MonoBehaviour {
	public UIPanel PauseMenuPanel;
	public UIPanel GameOverMenuPanel;
	public UIPanel ShopMenuPanel;
	
	public GameObject Blend;
	public GameObject ShopKeeper;
	
	/// <summary>
	/// Toggles the pause menu, or quits the application when the game over or shop panel is
	/// showing; an interstitial is requested on every press.
	/// </summary>
	public void MenuDown()
	{
		AdMediator.showInterstitial ();
		if(PauseMenuPanel.alpha == 1F)
		{
			PauseMenuPanel.alpha = 0f;
			Blend.SetActive(false);
			GameControl.gamestate = GameState.Playing;
			Time.timeScale = 1;
		}
		else if((GameOverMenuPanel.alpha == 1F) || (ShopMenuPanel.alpha == 1F))
		{
			QuitDown();
		}
		else
		{
			PauseMenuPanel.alpha = 1F;
			Blend.SetActive(true);
			GameControl.gamestate = GameState.Menu;
			// With timeScale at 0, WaitForSeconds coroutines stay frozen until PlayDown or this
			// toggle sets it back to 1.
			Time.timeScale = 0f;
		}
	}
	
	public void PlayDown()
	{
		PauseMenuPanel.alpha = 0F;
		Blend.SetActive(false);
		GameControl.gamestate = GameState.Playing;
		
		Time.timeScale = 1;
	}
	
	public void ReplayDown()
	{
		// Static gamestate and Time.timeScale outlive the scene reload, so both are reset here.
		Application.LoadLevel(1);
		GameControl.gamestate = GameState.Playing;
		Time.timeScale = 1;
	}
	
	public void QuitDown()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Hides the game over panel and both score panels, then starts the shop's display.
	/// </summary>
	public void ShopBtnDown()
	{
		GameOverMenuPanel.alpha = 0F;
		GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UIPanel>().alpha = 0F;
		GameObject.FindGameObjectWithTag("BestScore").GetComponent<UIPanel>().alpha = 0f;
		
		ShopMenuPanel.alpha = 1F;
		ShopMenuPanel.gameObject.GetComponent<ShopControl>().StartShow();
	}

	public void ShopQuitDown()
	{
		// Writes the static Money to PlayerPrefs when leaving the shop, then restores the game
		// over panel and the score panels.
		PlayerPrefs.SetInt("Money", GameControl.Money);
		ShopMenuPanel.alpha = 0F;
		ShopKeeper.SetActive(false);
		GameOverMenuPanel.alpha = 1F;
		GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UIPanel>().alpha = 1F;
		GameObject.FindGameObjectWithTag("BestScore").GetComponent<UIPanel>().alpha = 1f;


	}
	
}
