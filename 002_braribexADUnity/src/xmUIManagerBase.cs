/*
 * Panel registry for the menus: panels are stored by MENUTYPE, hidden when added, and then shown
 * or hidden through that map. The store and back button methods reach the top bar through the Menu
 * panel and do nothing when Menu is not registered. The loading and Only helpers index the map
 * directly. The Easing class beside it holds static curves that map progress k to an eased value,
 * grouped by curve family with In, Out and InOut variants.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class xmUIManagerBase : MonoBehaviour
{
    /// <summary>
    /// Current page type; Btn_Back resets it to Menu before opening that page.
    /// </summary>
    public MENUTYPE m_menuType = MENUTYPE.Menu;
    public Dictionary<MENUTYPE, xmMenuPanelBase> m_menuPanels = new Dictionary<MENUTYPE, xmMenuPanelBase>();

    #region Public Methods
    /// <summary>
    /// Add Panel to UIManager
    /// </summary>
    /// <param name="type"></param>
    /// <param name="panel"></param>
    public virtual void AddPanel(MENUTYPE type, xmMenuPanelBase panel)
    {
        // Dictionary.Add throws on a duplicate key, so each MENUTYPE can be registered only once.
        m_menuPanels.Add(type, panel);
        // Registered panels start hidden.
        panel.HideAll();
    }

   
    public void OpenPage(MENUTYPE type, UnityEngine.Events.UnityAction act = null)
    {
        // The other pages hide, this one shows; act becomes the back button's action (none: the pages show or hide the
        // button, which goes back to the menu).
        m_menuType = type;
        foreach (KeyValuePair<MENUTYPE, xmMenuPanelBase> page in m_menuPanels)
        {
            if (page.Key != type)
            {
                page.Value.HideAll();
            }
        }
        if (m_menuPanels.ContainsKey(type))
        {
            m_menuPanels[type].ShowPanel();
        }
        if (act != null)
        {
            ShowBackBtn();
        }
        SetBackBtnAction(act != null ? act : Btn_Back);
    }




    #endregion

    #region Call Back
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
        }
    }  
    #endregion

    #region Type Select Methods
    public xmPanelInGame GetPanelInGame()
    {
        // Returns null both when the panel is missing and, through the as cast, when the InGame
        // entry has another type.
        if (m_menuPanels.ContainsKey(MENUTYPE.InGame))
        {
            return m_menuPanels[MENUTYPE.InGame] as xmPanelInGame;
        }
        else
        {
            Debug.Log("In game panel is not add to the menupanls list");
            return null;
        }
    }

    public xmPanelMenu GetPanelMenu()
    {
        if (m_menuPanels.ContainsKey(MENUTYPE.Menu))
        {
            return m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
        }
        else
        {
            Debug.Log("In game panel is not add to the menupanls list");
            return null;
        }
    }

    #endregion

    public virtual void HideStoreBtn()
    {
        if (m_menuPanels.ContainsKey(MENUTYPE.Menu))
        {
            xmPanelMenu menupanel = m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
            menupanel.m_topPanel.HideStoreBtn();
        }
    }

    public virtual void ShowStoreBtn()
    {
        if (m_menuPanels.ContainsKey(MENUTYPE.Menu))
        {
            xmPanelMenu menupanel = m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
            menupanel.m_topPanel.ShowStoreBtn();
        }
    }

    public virtual void HideBackBtn()
    {
        if (m_menuPanels.ContainsKey(MENUTYPE.Menu))
        {
            xmPanelMenu menupanel = m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
            menupanel.m_topPanel.HideBackBtn();
        }

    }

    public virtual void SetBackBtnAction(UnityEngine.Events.UnityAction act)
    {
        if (xmMenu.instance != null)
        {
            xmPanelMenu menuPanel = m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
            menuPanel.m_topPanel.SetBackBtnAction(act);
        }
    }

    public virtual void Btn_Back()
    {
        Debug.Log("Back to menu");
        m_menuType = MENUTYPE.Menu;
        OpenPage(m_menuType, null);
    }

    public virtual void ShowBackBtn()
    {
        if (m_menuPanels.ContainsKey(MENUTYPE.Menu))
        {
            xmPanelMenu menupanel = m_menuPanels[MENUTYPE.Menu] as xmPanelMenu;
            menupanel.m_topPanel.ShowBackBtn();
        }
    }

    public void ShowLoadingPanel(AsyncOperation ao)
    {
        // The indexer throws KeyNotFoundException if no Loading panel has been added; the Only
        // methods below behave the same for their type.
        m_menuPanels[MENUTYPE.Loading].ShowPanel(ao);
    }

    public void ShowLoadingPanel()
    {
        m_menuPanels[MENUTYPE.Loading].ShowPanel();
    }

    public void OnlyShowPanel(MENUTYPE type)
    {
        m_menuPanels[type].ShowPanel();
    }

    public void OnlyHidePanel(MENUTYPE type)
    {
        m_menuPanels[type].HidePanel();
    }

    public void OnlyShowPanelWithAction(MENUTYPE type, UnityEngine.Events.UnityAction act)
    {
        m_menuPanels[type].ShowPanelWithAction(act);
    }

    public virtual void LoadToLevel(int i)
    {
    }
}



#region Easing Class

/// <summary>
/// Inputs are meant to run from 0 to 1, with outputs starting near 0 and ending near 1; Back and
/// Elastic go past that range in between.
/// </summary>
public class Easing
{
	
	public static float Linear( float k ) {
		
		return k;
		
	}
	
	public class Quadratic {
		
		public static float In( float k ) {
			
			return k * k;
			
		}
		
		public static float Out( float k ) {
			
			return k * ( 2f - k );
			
		}
		
		public static float InOut( float k ) {
			
			// Example: InOut(0.75) doubles k to 1.5, skips the first branch, decrements k to 0.5
			// and returns -0.5 * (0.5 * -1.5 - 1) = 0.875.
			if ( ( k *= 2f ) < 1f ) return 0.5f * k * k;
			return - 0.5f * ( --k * ( k - 2f ) - 1f );
			
		}
		
	};
	
	public class Cubic {
		
		public static float In( float k ) {
			
			return k * k * k;
			
		}
		
		public static float Out( float k ) {
			
			// --k shifts the input to k - 1 before the product, so Out(0.5) = 1 + (-0.5)^3 =
			// 0.875.
			return 1f + ( --k ) * k * k;
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f ) < 1f ) return 0.5f * k * k * k;
			return 0.5f * ( ( k -= 2f ) * k * k + 2f );
			
		}
		
	};
	
	public class Quartic {
		
		public static float In( float k ) {
			
			return k * k * k * k;
			
		}
		
		public static float Out( float k ) {
			
			return 1f - ( --k * k * k * k );
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f ) < 1) return 0.5f * k * k * k * k;
			return - 0.5f * ( ( k -= 2f ) * k * k * k - 2f );
			
		}
		
	};
	
	public class Quintic {
		
		public static float In( float k ) {
			
			return k * k * k * k * k;
			
		}
		
		public static float Out( float k ) {
			
			return 1f + ( --k ) * k * k * k * k;
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f ) < 1f ) return 0.5f * k * k * k * k * k;
			return 0.5f * ( ( k -= 2f ) * k * k * k * k + 2f );
			
		}
		
	};
	
	public class Sinusoidal {
		
		public static float In( float k ) {
			
			return 1-Mathf.Cos( k * Mathf.PI / 2 );
			
		}
		
		public static float Out( float k ) {
			
			return Mathf.Sin( k * Mathf.PI / 2 );
			
		}
		
		public static float InOut( float k ) {
			
			return 0.5f * ( 1 - Mathf.Cos( Mathf.PI * k ) );
			
		}
		
	};
	
	public class Exponential {
		
		public static float In( float k ) {
			
			// Without the guard, In(0) would give 1024^-1, about 0.001, instead of 0; Out and
			// InOut guard their endpoints the same way.
			return k == 0f ? 0f : Mathf.Pow( 1024f, k - 1f );
			
		}
		
		public static float Out( float k ) {
			
			return k == 1f ? 1f : 1f - Mathf.Pow( 2f, -10f * k );
			
		}
		
		public static float InOut( float k ) {
			
			if ( k == 0f ) return 0f;
			if ( k == 1f ) return 1f;
			if ( ( k *= 2f ) < 1f ) return 0.5f * Mathf.Pow( 1024f, k - 1f );
			return 0.5f * ( - Mathf.Pow( 2f, - 10f * ( k - 1f ) ) + 2f );
			
		}
		
	};
	
	public class Circular {
		
		public static float In( float k ) {
			
			// Inputs outside -1 to 1 make 1 - k*k negative, and Mathf.Sqrt then returns NaN.
			return 1f - Mathf.Sqrt( 1f - ( k*k ) );
			
		}
		
		public static float Out( float k ) {
			
			return Mathf.Sqrt( 1f - ( --k * k ) );
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f ) < 1f) return - 0.5f * ( Mathf.Sqrt( 1f - k * k ) - 1);
			return 0.5f * ( Mathf.Sqrt( 1f - ( k -= 2f) * k ) + 1f );
			
		}
		
	};
	
	public class Elastic {
		
		public static float In( float k ) {
			
			if ( k == 0f ) return 0f;
			if ( k == 1f ) return 1f;
			
			return -Mathf.Pow( 2, 10 * ( k -= 1 ) ) * Mathf.Sin( ( k - 0.1f ) * ( 2f * Mathf.PI ) / 0.4f );
			
		}
		
		public static float Out( float k ) {
			
			if ( k == 0f ) return 0f;
			if ( k == 1f ) return 1f;
			
			return Mathf.Pow( 2f, -10f * k ) * Mathf.Sin( ( k - 0.1f ) * ( 2f * Mathf.PI ) / 0.4f ) + 1f;
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f) < 1f ) return - 0.5f * Mathf.Pow( 2f, 10f * ( k -= 1f ) ) * Mathf.Sin( ( k - 0.1f ) * ( 2f * Mathf.PI ) / 0.4f );
			
			return Mathf.Pow( 2f, -10f * ( k -= 1f ) ) * Mathf.Sin( ( k - 0.1f ) * ( 2f * Mathf.PI ) / 0.4f ) * 0.5f + 1f;
			
		}
		
	};
	
	public class Back {
		
		const float S = 1.70158f;
		const float S2 = 2.5949094f;
		
		public static float In( float k ) {
			
			// For small k the bracket is negative, so the curve dips below 0 before rising to
			// exactly 1 at k = 1.
			return k * k * ( ( S + 1 ) * k - S );
			
		}
		
		public static float Out( float k ) {
			
			return ( k -= 1 ) * k * ( ( S + 1 ) * k + S ) + 1;
			
		}
		
		public static float InOut( float k ) {
			
			if ( ( k *= 2f ) < 1f ) return 0.5f * ( k * k * ( ( S2 + 1 ) * k - S2 ) );
			return 0.5f * ( ( k -= 2f ) * k * ( ( S2 + 1 ) * k + S2 ) + 2f );
			
		}
		
	};
	
	public class Bounce {
		
		public static float In( float k ) {
			
			return 1 - Out( 1 - k );
			
		}
		
		public static float Out( float k ) {
			
			// The curve is made of four parabolic segments split at 1, 2 and 2.5 over 2.75. For
			// example, Out(0.5) falls in the second segment: k becomes 0.5 - 0.5455 = -0.0455, and
			// 7.5625 * 0.00207 + 0.75 = 0.765625.
			if ( k < ( 1 / 2.75f ) ) {
				
				return 7.5625f * k * k;
				
			} else if ( k < ( 2 / 2.75f ) ) {
				
				return 7.5625f * ( k -= ( 1.5f / 2.75f ) ) * k + 0.75f;
				
			} else if ( k < ( 2.5f / 2.75f ) ) {
				
				return 7.5625f * ( k -= ( 2.25f / 2.75f ) ) * k + 0.9375f;
				
			} else {
				
				return 7.5625f * ( k -= ( 2.625f / 2.75f ) ) * k + 0.984375f;
				
			}
			
		}
		
		public static float InOut( float k ) {
			
			// The first half runs In on doubled input scaled into 0 to 0.5, the second runs Out
			// shifted into 0.5 to 1, and both give 0.5 at k = 0.5.
			if ( k < 0.5f ) return In ( k * 2 ) * 0.5f;
			return Out( k * 2 -1) * 0.5f + 0.5f;
			
		}
		
	};
	
	
}

#endregion
