/*
 * Panel that asks an addition question before a store purchase. show picks two random operands,
 * fills four answer slots with distinct numbers and puts the true sum in one random slot.
 * checkSolution takes a slot index: a right answer buys item_for_buy through Soomla's
 * StoreInventory and switches the coin panel to its waiting view, while a wrong answer or close
 * reopens the coin panel, and all three hide this panel.
 */
using UnityEngine;
using Soomla.Store;

public class ParentalGateGUI : Gui 
{
	
	public AddCoinsGUI AddCoins_GUI;
	
	int op1;
	int op2;
	int[] solutions = new int[4];
	int correct_solution;
	
	public int item_for_buy;
	
	public UnityEngine.UI.Text op1_tx;
	public UnityEngine.UI.Text op2_tx;
	
	public UnityEngine.UI.Text sol1;
	public UnityEngine.UI.Text sol2;
	public UnityEngine.UI.Text sol3;
	public UnityEngine.UI.Text sol4;

	public UnityEngine.UI.Text title_text;
	public UnityEngine.UI.Text message_text;
	
	void Start()
	{
		hide();
	}
	
	void Awake()
	{
		//  Não altera nada de lugar aqui, visto que no StoreGUI o GO tá desativado e o Start dele nao é chamado, e o AddCoins contem o StoreGUI
	}
	
	public override void hide ()
	{
		base.hide ();
	}
	
	public override void show ()
	{
		base.show ();
		prepareOperation();
		
		LocalizateTexts();
	}

	public void LocalizateTexts()
	{
		title_text.text = Language.Get("only_parents", language_sheet_general).ToUpper();
		message_text.text = Language.Get("solve_operation", language_sheet_general);
	}
	
	#region CALCULATIONS
	public void prepareOperation()
	{
		// Random.Range with ints excludes the upper bound, so each operand is 1 to 49 and the sum
		// is 2 to 98.
		op1 = Random.Range(1,50);
		op1_tx.text = op1.ToString();
		
		op2 = Random.Range(1,50);
		op2_tx.text = op2.ToString();
		
		int correct_sol = op1+op2;
		
		//SOLUTIONS
		for(int i=0; i<solutions.Length; i++)
		{
			bool passed = false;
			while(!passed)
			{
				// Candidates are 1 to 99 and are redrawn until they differ from earlier slots and
				// from the sum, so once the sum is placed no two slots match.
				solutions[i] = Random.Range(1,100);
				
				passed = true;
				
				for(int y=i-1; y>=0; y--)
				{
					if(solutions[y] == solutions[i])
					{
						passed = false;
					}
				}
				
				if(solutions[i] == correct_sol)
				{
					passed = false;
				}
			}
		}
		
		// The correct slot index is 0 to 3, and checkSolution compares its argument against it.
		correct_solution = Random.Range(0,solutions.Length);
		solutions[correct_solution] = correct_sol;  //  seta solução correta
		
		sol1.text = solutions[0].ToString();
		sol2.text = solutions[1].ToString();
		sol3.text = solutions[2].ToString();
		sol4.text = solutions[3].ToString();
	}
	
	public void checkSolution(int id)
	{
		if(correct_solution == id)
		{
			// One item id maps to a fixed item name, and any other id gets "_coins" appended, so
			// 1000 becomes "1000_coins".
			if(item_for_buy == 50002)
			{
                StoreInventory.BuyItem("5000_coins_sale");
			}
			else
			{
				string suffix = "_coins";
				StoreInventory.BuyItem(item_for_buy+suffix);
			}

			AddCoins_GUI.showWait();
			SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.positive_action, 0, false, 1f);
			hide();
		}
		else
		{
			AddCoins_GUI.show();
			SoundManagerActivity.getInstance ().PlaySound (SoundManagerActivity.negative_action, 0, false, 1f);
			hide();
		}
	}
	
	public void close()
	{
		AddCoins_GUI.show();
		hide();
	}
	#endregion
}
