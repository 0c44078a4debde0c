/*
 * Page indicator that spawns one dot per page under a grid and highlights the dot that matches the
 * current page.
 */
using UnityEngine;

public class PageControl : GUIElement
{
	private int numPages;
	public int currentPage;

	public GameObject dotsGrid;
	public GameObject dotPrefab;

	public void SetNumberOfPages(int numberOfPages)
	{
		UIGrid grid = dotsGrid.GetComponent<UIGrid>();
		// Existing dots are not cleared first. New dots are numbered 0 to numberOfPages-1, and
		// zero pages adds none.
		for(int i = 0; i < numberOfPages; i++)
		{
			GameObject newDot = NGUITools.AddChild(dotsGrid, dotPrefab);
			newDot.GetComponent<UISprite>().depth = 1;
			newDot.GetComponent<PageDot>().pageNumber = i;
		}
		grid.Reposition();
	}

	public void SetCurrentPage(int currentPage)
	{
		foreach(PageDot dot in dotsGrid.GetComponentsInChildren<PageDot>())
		{
			dot.SetActive(dot.pageNumber == currentPage);
		}
		this.currentPage = currentPage;
	}
}
