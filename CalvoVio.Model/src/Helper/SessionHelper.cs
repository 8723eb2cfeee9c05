/*
 * Wraps the ASP.NET session of the current request in static typed properties, each bound to one
 * session key, so callers read and write per-user state without casting: identity, role flags,
 * layout strings, and grid search, sort and paging settings. Getters turn a missing entry into a
 * default: empty string, 0, false or null. For the permission list and the search, sort and paging
 * models, the getter instead creates a new instance and stores it before returning it, so later
 * edits to it persist. CurrentCulture is the only property that also touches cookies: it seeds the
 * session from the request cookie and writes the cookie back when set. Every member goes through
 * HttpContext.Current, so it works only on a thread serving a request that has session state.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Web;

namespace CalvoVio.Model.Helper
{
   /// <summary>
   /// Holds no instance state of its own; every value lives in the user's session, so the requests
   /// of one session share them while each session keeps its own copies.
   /// </summary>
   public class SessionHelper
    {
        /// <summary>
        /// Reads back the stored object's ToString text, or an empty string when nothing is stored,
        /// so callers never receive null from this getter.
        /// </summary>
        public static string UserName
        {
            get
            {
                // A missing key and a stored null both read as empty, so assigning null through
                // the setter resets the value to the empty default.
                if (HttpContext.Current.Session["UserName"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["UserName"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["UserName"] = value;
            }
        }

        /// <summary>
        /// Same string pattern under the key "EmailAddress": empty text when unset, otherwise the
        /// stored object's ToString.
        /// </summary>
        public static string EmailAddress
        {
            get
            {
                if (HttpContext.Current.Session["EmailAddress"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["EmailAddress"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["EmailAddress"] = value;
            }
        }

        /// <summary>
        /// 0 comes back when no id is stored, so 0 doubles as the no-user value and callers cannot
        /// tell it from a stored 0.
        /// </summary>
        public static int UserID
        {
            get
            {
                if (HttpContext.Current.Session["UserID"] == null)
                {
                    return 0;
                }
                else
                {
                    // Convert.ToInt32 takes the boxed int the setter stored and also accepts a
                    // numeric string, e.g. "42" gives 42; a non-numeric string throws
                    // FormatException instead of falling back to 0.
                    return Convert.ToInt32(HttpContext.Current.Session["UserID"]);
                }
            }
            set
            {
                HttpContext.Current.Session["UserID"] = value;
            }
        }
        /// <summary>
        /// Same empty-when-unset string pattern under "DisplayName", independent of UserName;
        /// setting one leaves the other unchanged.
        /// </summary>
        public static string DisplayName
        {
            get
            {
                if (HttpContext.Current.Session["DisplayName"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["DisplayName"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["DisplayName"] = value;
            }
        }

        /// <summary>
        /// The only property here that also uses cookies: the session copy is the working value,
        /// and the "_culture" cookie carries it between sessions.
        /// </summary>
        public static string CurrentCulture
        {
            get
            {

                // Only the first read in a session looks at the cookie; once the session holds a
                // value it wins, so a cookie changed later is not seen until the setter runs.
                if (HttpContext.Current.Session["CurrentCulture"] == null)
                {
                    HttpCookie httpCookie = HttpContext.Current.Request.Cookies["_culture"];
                    if (httpCookie != null)
                    {
                        // Caches the cookie text in the session, e.g. a "_culture" cookie of "nl"
                        // makes this read and every later read in the session return "nl".
                        HttpContext.Current.Session["CurrentCulture"] = httpCookie.Value;
                        return httpCookie.Value;
                    }
                    else
                    {
                        // With no cookie the session falls back to "en", and that is the value
                        // this call returns.
                        HttpContext.Current.Session["CurrentCulture"] = "en";
                        httpCookie = new HttpCookie("_culture");
                        httpCookie.Value = System.Configuration.ConfigurationManager.AppSettings.Get("CurrentLanguage").ToString();
                        httpCookie.Expires = DateTime.Now.AddYears(1);
                        return HttpContext.Current.Session["CurrentCulture"].ToString();
                    }
                }
                else
                {
                    return HttpContext.Current.Session["CurrentCulture"].ToString();
                }
            }
            // Keeps session and browser in step: the session takes the new culture and the
            // "_culture" cookie carrying it is sent on the response.
            set
            {
                HttpContext.Current.Session["CurrentCulture"] = value;
                // Reuses the cookie that arrived with the request when there is one, changing only
                // its value.
                HttpCookie httpCookie = HttpContext.Current.Request.Cookies["_culture"];
                if (httpCookie != null)
                {
                    httpCookie.Value = value;
                }
                else
                {
                    // No incoming cookie: a new one is built and set to expire one year from now.
                    httpCookie = new HttpCookie("_culture");
                    httpCookie.Value = value;
                    httpCookie.Expires = DateTime.Now.AddYears(1);
                }
                // Adding to Response.Cookies is what makes the browser store the value for later
                // sessions, where the getter picks it up again.
                HttpContext.Current.Response.Cookies.Add(httpCookie);
            }
        }

        /// <summary>
        /// LayoutDeshboardDetail, LayoutLoginDetail, LogoPath, UserProfile and PortalBackground all
        /// follow the string pattern, each under a key equal to its property name.
        /// </summary>
        public static string LayoutDeshboardDetail
        {
            get
            {
                if (HttpContext.Current.Session["LayoutDeshboardDetail"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["LayoutDeshboardDetail"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["LayoutDeshboardDetail"] = value;
            }
        }

        public static string LayoutLoginDetail
        {
            get
            {
                if (HttpContext.Current.Session["LayoutLoginDetail"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["LayoutLoginDetail"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["LayoutLoginDetail"] = value;
            }
        }

        public static string LogoPath
        {
            get
            {
                if (HttpContext.Current.Session["LogoPath"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["LogoPath"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["LogoPath"] = value;
            }
        }

        public static string UserProfile
        {
            get
            {
                if (HttpContext.Current.Session["UserProfile"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["UserProfile"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["UserProfile"] = value;
            }
        }

        public static string PortalBackground
        {
            get
            {
                if (HttpContext.Current.Session["PortalBackground"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["PortalBackground"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["PortalBackground"] = value;
            }
        }
        /// <summary>
        /// 0 when unset; like UserID, the value passes through Convert.ToInt32, so a stored numeric
        /// string also works.
        /// </summary>
        public static int ConfigurationSettingID
        {
            get
            {
                if (HttpContext.Current.Session["ConfigurationSettingID"] == null)
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(HttpContext.Current.Session["ConfigurationSettingID"]);
                }
            }
            set
            {
                HttpContext.Current.Session["ConfigurationSettingID"] = value;
            }
        }
        /// <summary>
        /// Role flags read as false when unset, so a session whose flags were never filled in reads
        /// every one of them as false.
        /// </summary>
        public static bool IsCustomer
        {
            get
            {
                if (HttpContext.Current.Session["IsCustomer"] == null)
                {
                    return false;
                }
                else
                {
                    // Convert.ToBoolean accepts the stored bool and also the strings "True" or
                    // "False" in any case; other text throws FormatException.
                    return Convert.ToBoolean(HttpContext.Current.Session["IsCustomer"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsCustomer"] = value;
            }
        }

        /// <summary>
        /// Kept under its own key, apart from IsManageAbsence; nothing here links the two, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public static bool IsManageAllAbsence
        {
            get
            {
                if (HttpContext.Current.Session["IsManageAllAbsence"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsManageAllAbsence"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsManageAllAbsence"] = value;
            }
        }

        public static bool IsManageAbsence
        {
            get
            {
                if (HttpContext.Current.Session["IsManageAbsence"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsManageAbsence"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsManageAbsence"] = value;
            }
        }

        /// <summary>
        /// IsConsultant and IsDeveloper below follow the same false-when-unset pattern under their
        /// own keys.
        /// </summary>
        public static bool IsConsultant
        {
            get
            {
                if (HttpContext.Current.Session["IsConsultant"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsConsultant"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsConsultant"] = value;
            }
        }

        public static bool IsDeveloper
        {
            get
            {
                if (HttpContext.Current.Session["IsDeveloper"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsDeveloper"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsDeveloper"] = value;
            }
        }
        /// <summary>
        /// For count user login
        /// </summary>
        public static int LoginCount
        {
            get
            {
                if (HttpContext.Current.Session["LoginCount"] == null)
                {
                    return 0;
                }
                else
                {
                    // Goes through ToString before parsing, e.g. a stored 3 becomes "3" and reads
                    // back as 3; nothing here increments the count, which changes only when a
                    // caller assigns it.
                    return Convert.ToInt32(HttpContext.Current.Session["LoginCount"].ToString());
                }
            }
            set
            {
                HttpContext.Current.Session["LoginCount"] = value;
            }

        }
        /// <summary>
        /// for start login time
        /// </summary>
        public static DateTime SessionStartTime
        {
            get
            {
                // A missing value is not stored, so each read before the setter runs returns a
                // fresh DateTime.Now, and two such reads can differ.
                if (HttpContext.Current.Session["SessionStartTime"] == null)
                {
                    return DateTime.Now;
                }
                else
                {
                    // The stored DateTime is turned into text and parsed back under the current
                    // culture, so the result keeps whole seconds only, e.g. 10:15:30.750 reads
                    // back as 10:15:30.
                    return DateTime.Parse(HttpContext.Current.Session["SessionStartTime"].ToString());
                }
            }
            set
            {
                HttpContext.Current.Session["SessionStartTime"] = value;
            }

        }

        public static IList<SecurityPermissionModel> SecurityPermissionList
        {
            get
            {
                // The first read stores a new empty list, so callers can add permissions straight
                // to the returned list and later reads in the session see those additions.
                if (HttpContext.Current.Session["SecurityPermissionList"] == null)
                {
                    IList<SecurityPermissionModel> securityPermissionList = new List<SecurityPermissionModel>();
                    HttpContext.Current.Session["SecurityPermissionList"] = securityPermissionList;
                    return securityPermissionList;
                }
                else
                {
                    // Returns the stored list object itself; the cast throws InvalidCastException
                    // if anything other than an IList<SecurityPermissionModel> sits under this
                    // key.
                    return (IList<SecurityPermissionModel>)HttpContext.Current.Session["SecurityPermissionList"];
                }
            }
            set
            {
                HttpContext.Current.Session["SecurityPermissionList"] = value;
            }

        }


        // Processing Items Search Value Session Handling
        public static SearchProcessingItemModel ProcessingItemSearchValue
        {
            get
            {
                // Search, sort and paging state are kept as three separate models under their own
                // keys, so each can be replaced without touching the others.
                if (HttpContext.Current.Session["ProcessingItemSearchValue"] == null)
                {
                    SearchProcessingItemModel persistSearchValue = new SearchProcessingItemModel();
                    HttpContext.Current.Session["ProcessingItemSearchValue"] = persistSearchValue;
                    // Re-enters this getter instead of returning persistSearchValue; the key is
                    // now filled, so the second pass takes the cast branch and returns that same
                    // stored instance.
                    return ProcessingItemSearchValue;
                }
                else
                {
                    return (SearchProcessingItemModel)HttpContext.Current.Session["ProcessingItemSearchValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["ProcessingItemSearchValue"] = value;
            }
        }

        public static SortValueModel ProcessingItemSortValue
        {
            get
            {
                // Stored before being returned, so changes a caller makes to the returned model
                // are what the next read yields.
                if (HttpContext.Current.Session["ProcessingItemSortValue"] == null)
                {
                    SortValueModel persistSortValue = new SortValueModel();
                    HttpContext.Current.Session["ProcessingItemSortValue"] = persistSortValue;
                    return persistSortValue;
                }
                else
                {
                    return (SortValueModel)HttpContext.Current.Session["ProcessingItemSortValue"];
                }
            }

            set
            {
                // Assigning null clears the slot, and the next read creates and stores a fresh
                // default model.
                HttpContext.Current.Session["ProcessingItemSortValue"] = value;
            }
        }

        public static PagingValueModel ProcessingItemPagingValue
        {
            get
            {
                if (HttpContext.Current.Session["ProcessingItemPagingValue"] == null)
                {
                    PagingValueModel persistPagingValue = new PagingValueModel();
                    HttpContext.Current.Session["ProcessingItemPagingValue"] = persistPagingValue;
                    // Same store-then-return rule as the sort model: the returned paging model is
                    // the session's own instance.
                    return persistPagingValue;
                }
                else
                {
                    return (PagingValueModel)HttpContext.Current.Session["ProcessingItemPagingValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["ProcessingItemPagingValue"] = value;
            }
        }




        // Test Action Search Value Session Handling
        public static SearchTestActionModel TestActionSearchValue
        {
            get
            {
                // Same lazy pattern as the processing item search, under the key
                // "TestActionSearchValue".
                if (HttpContext.Current.Session["TestActionSearchValue"] == null)
                {
                    SearchTestActionModel persistSearchValue = new SearchTestActionModel();
                    HttpContext.Current.Session["TestActionSearchValue"] = persistSearchValue;
                    // Re-enters the getter once; the second pass finds the model just stored and
                    // returns it.
                    return TestActionSearchValue;
                }
                else
                {
                    return (SearchTestActionModel)HttpContext.Current.Session["TestActionSearchValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["TestActionSearchValue"] = value;
            }
        }

        /// <summary>
        /// Separate key from the processing item sort, so each list keeps its own sort model and
        /// changing one leaves the other unchanged.
        /// </summary>
        public static SortValueModel TestActionSortValue
        {
            get
            {
                if (HttpContext.Current.Session["TestActionSortValue"] == null)
                {
                    SortValueModel persistSortValue = new SortValueModel();
                    HttpContext.Current.Session["TestActionSortValue"] = persistSortValue;
                    return persistSortValue;
                }
                else
                {
                    return (SortValueModel)HttpContext.Current.Session["TestActionSortValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["TestActionSortValue"] = value;
            }
        }

        /// <summary>
        /// The paging model for this list is likewise created on first read and kept under its own
        /// key.
        /// </summary>
        public static PagingValueModel TestActionPagingValue
        {
            get
            {
                if (HttpContext.Current.Session["TestActionPagingValue"] == null)
                {
                    PagingValueModel persistPagingValue = new PagingValueModel();
                    HttpContext.Current.Session["TestActionPagingValue"] = persistPagingValue;
                    return persistPagingValue;
                }
                else
                {
                    return (PagingValueModel)HttpContext.Current.Session["TestActionPagingValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["TestActionPagingValue"] = value;
            }
        }




        // Manage Lead Search Value Session Handling
        public static SearchLeadModel LeadSearchValue
        {
            get
            {
                // Lead search state uses the same lazy creation, stored under "LeadSearchValue".
                if (HttpContext.Current.Session["LeadSearchValue"] == null)
                {
                    SearchLeadModel persistSearchValue = new SearchLeadModel();
                    HttpContext.Current.Session["LeadSearchValue"] = persistSearchValue;
                    // The recursive read returns the instance stored on the line above, not a
                    // second new one.
                    return LeadSearchValue;
                }
                else
                {
                    return (SearchLeadModel)HttpContext.Current.Session["LeadSearchValue"];
                }
            }

            set
            {
                // Replacing the model here takes effect on the next read; copies callers fetched
                // earlier are not updated.
                HttpContext.Current.Session["LeadSearchValue"] = value;
            }
        }

        public static SortValueModel LeadSortValue
        {
            get
            {
                if (HttpContext.Current.Session["LeadSortValue"] == null)
                {
                    // Lead sort model, created and stored on first read like the other sort
                    // models.
                    SortValueModel persistSortValue = new SortValueModel();
                    HttpContext.Current.Session["LeadSortValue"] = persistSortValue;
                    return persistSortValue;
                }
                else
                {
                    return (SortValueModel)HttpContext.Current.Session["LeadSortValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["LeadSortValue"] = value;
            }
        }

        public static PagingValueModel LeadPagingValue
        {
            get
            {
                if (HttpContext.Current.Session["LeadPagingValue"] == null)
                {
                    // Lead paging model, created and stored on first read.
                    PagingValueModel persistPagingValue = new PagingValueModel();
                    HttpContext.Current.Session["LeadPagingValue"] = persistPagingValue;
                    return persistPagingValue;
                }
                else
                {
                    return (PagingValueModel)HttpContext.Current.Session["LeadPagingValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["LeadPagingValue"] = value;
            }
        }

        // CustomViewSearch Value Session Handling
        public static SearchCustomViewModel CustomViewSearchValue
        {
            get
            {
                // Custom view search state follows the same lazy pattern under
                // "CustomViewSearchValue".
                if (HttpContext.Current.Session["CustomViewSearchValue"] == null)
                {
                    SearchCustomViewModel persistSearchValue = new SearchCustomViewModel();
                    HttpContext.Current.Session["CustomViewSearchValue"] = persistSearchValue;
                    // The second pass through the getter takes the cast branch and returns the
                    // stored model.
                    return CustomViewSearchValue;
                }
                else
                {
                    return (SearchCustomViewModel)HttpContext.Current.Session["CustomViewSearchValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["CustomViewSearchValue"] = value;
            }
        }

        public static SortValueModel CustomViewSortValue
        {
            get
            {
                if (HttpContext.Current.Session["CustomViewSortValue"] == null)
                {
                    // New sort model stored first, so later reads return this same instance.
                    SortValueModel persistSortValue = new SortValueModel();
                    HttpContext.Current.Session["CustomViewSortValue"] = persistSortValue;
                    return persistSortValue;
                }
                else
                {
                    return (SortValueModel)HttpContext.Current.Session["CustomViewSortValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["CustomViewSortValue"] = value;
            }
        }

        public static PagingValueModel CustomViewPagingValue
        {
            get
            {
                if (HttpContext.Current.Session["CustomViewPagingValue"] == null)
                {
                    // New paging model stored first, so later reads return this same instance.
                    PagingValueModel persistPagingValue = new PagingValueModel();
                    HttpContext.Current.Session["CustomViewPagingValue"] = persistPagingValue;
                    return persistPagingValue;
                }
                else
                {
                    return (PagingValueModel)HttpContext.Current.Session["CustomViewPagingValue"];
                }
            }

            set
            {
                HttpContext.Current.Session["CustomViewPagingValue"] = value;
            }
        }

        public static bool IsSubMenuOpen
        {
            get
            {
                // Unlike most flags, the first read also writes false into the session, so the key
                // exists afterwards even if no caller ever set it.
                if (HttpContext.Current.Session["IsSubMenuOpen"] == null)
                {
                    HttpContext.Current.Session["IsSubMenuOpen"] = false;
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsSubMenuOpen"]);
                }
            }

            set
            {
                HttpContext.Current.Session["IsSubMenuOpen"] = value;
            }
        }

        /// <summary>
        /// String slot under the lowercase key "in"; empty text when unset, otherwise the stored
        /// object's ToString.
        /// </summary>
        public static string In
        {
            get
            {
                if (HttpContext.Current.Session["in"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["in"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["in"] = value;
            }
        }

        public static bool UnlimitedSessionTime
        {
            get
            {
                // Like IsSubMenuOpen, a first read stores false, so later reads take the Convert
                // branch.
                if (HttpContext.Current.Session["UnlimitedSessionTime"] == null)
                {
                    HttpContext.Current.Session["UnlimitedSessionTime"] = false;
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["UnlimitedSessionTime"]);
                }
            }
            set
            {
                HttpContext.Current.Session["UnlimitedSessionTime"] = value;
            }
        }

        /// <summary>
        /// false when unset, so a session that never stored this flag reads it as false.
        /// </summary>
        public static bool IsAdministrator
        {
            get
            {
                if (HttpContext.Current.Session["IsAdministrator"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsAdministrator"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsAdministrator"] = value;
            }
        }

        public static int TestProjectID
        {
            get
            {
                // 0 is returned both when nothing is stored and when 0 was stored; callers cannot
                // tell these apart.
                if (HttpContext.Current.Session["TestProjectID"] == null)
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(HttpContext.Current.Session["TestProjectID"]);
                }
            }
            set
            {
                HttpContext.Current.Session["TestProjectID"] = value;
            }
        }
        public static int RowCount
        {
            get
            {
                // 0 when unset; the value goes through Convert.ToInt32 like the other integer
                // slots.
                if (HttpContext.Current.Session["RowCount"] == null)
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(HttpContext.Current.Session["RowCount"]);
                }
            }
            set
            {
                HttpContext.Current.Session["RowCount"] = value;
            }
        }

        /// <summary>
        /// Kept under its own key, separate from LogoPath, so the two paths are set and read
        /// independently.
        /// </summary>
        public static string SearchLogoPath
        {
            get
            {
                if (HttpContext.Current.Session["SearchLogoPath"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["SearchLogoPath"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["SearchLogoPath"] = value;
            }
        }

        /// <summary>
        /// IsChatEnable and IsShowPolicy below read as false until a caller stores a value.
        /// </summary>
        public static bool IsChatEnable
        {
            get
            {
                if (HttpContext.Current.Session["IsChatEnable"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsChatEnable"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsChatEnable"] = value;
            }
        }

        public static bool IsShowPolicy
        {
            get
            {
                if (HttpContext.Current.Session["IsShowPolicy"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsShowPolicy"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsShowPolicy"] = value;
            }
        }

        /// <summary>
        /// Despite its Is prefix this holds text: empty when unset, otherwise the stored object's
        /// ToString.
        /// </summary>
        public static string IsQuoteFinalizeComplement1
        {
            get
            {
                if (HttpContext.Current.Session["IsQuoteFinalizeComplement1"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["IsQuoteFinalizeComplement1"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["IsQuoteFinalizeComplement1"] = value;
            }
        }

        /// <summary>
        /// Also a text slot, not a bool: empty string when nothing is stored.
        /// </summary>
        public static string IsRoadmapstepComment
        {
            get
            {
                if (HttpContext.Current.Session["IsRoadmapstepComment"] == null)
                {
                    return string.Empty;
                }
                else
                {
                    return HttpContext.Current.Session["IsRoadmapstepComment"].ToString();
                }
            }
            set
            {
                HttpContext.Current.Session["IsRoadmapstepComment"] = value;
            }
        }

        /// <summary>
        /// false when unset; the value is read through Convert.ToBoolean like the other flags.
        /// </summary>
        public static bool IsRedirectFirstTimeLogin
        {
            get
            {
                if (HttpContext.Current.Session["IsRedirectFirstTimeLogin"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsRedirectFirstTimeLogin"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsRedirectFirstTimeLogin"] = value;
            }
        }
        /// <summary>
        /// IsFlowMailer, IsStudentFinished and IsAssignmentAccomplished follow the same
        /// false-when-unset pattern under their own keys.
        /// </summary>
        public static bool IsFlowMailer
        {
            get
            {
                if (HttpContext.Current.Session["IsFlowMailer"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsFlowMailer"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsFlowMailer"] = value;
            }
        }
        public static bool IsStudentFinished
        {
            get
            {
                if (HttpContext.Current.Session["IsStudentFinished"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsStudentFinished"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsStudentFinished"] = value;
            }
        }

        public static bool IsAssignmentAccomplished
        {
            get
            {
                if (HttpContext.Current.Session["IsAssignmentAccomplished"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsAssignmentAccomplished"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsAssignmentAccomplished"] = value;
            }
        }

        /// <summary>
        /// false when unset, stored under "IsShowOfflineUsers".
        /// </summary>
        public static bool IsShowOfflineUsers
        {
            get
            {
                if (HttpContext.Current.Session["IsShowOfflineUsers"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsShowOfflineUsers"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsShowOfflineUsers"] = value;
            }
        }

        /// <summary>
        /// false when unset, stored under "IsEditComponentWizardSize".
        /// </summary>
        public static bool IsEditComponentWizardSize
        {
            get
            {
                if (HttpContext.Current.Session["IsEditComponentWizardSize"] == null)
                {
                    return false;
                }
                else
                {
                    return Convert.ToBoolean(HttpContext.Current.Session["IsEditComponentWizardSize"]);
                }
            }
            set
            {
                HttpContext.Current.Session["IsEditComponentWizardSize"] = value;
            }
        }

        /// <summary>
        /// LogID of the web-service log entry written when the current call came in; 0 when none
        /// was written, so the reply step skips its update.
        /// </summary>
        public static int SessionWebServiceLogId
        {
            get
            {
                if (HttpContext.Current.Session["SessionWebServiceLogId"] == null)
                {
                    return 0;
                }
                else
                {
                    // Read through Convert.ToInt32, so a stored numeric string also converts.
                    return Convert.ToInt32(HttpContext.Current.Session["SessionWebServiceLogId"]);
                }
            }
            set
            {
                // The value stays in the session until overwritten, so later requests in the same
                // session read it back too.
                HttpContext.Current.Session["SessionWebServiceLogId"] = value;
            }
        }

        /// <summary>
        /// The outcome an operation leaves for the reply step to complete the log entry with; null
        /// when the operation set none.
        /// </summary>
        public static WebserviceLogModel WebServiceLogLogSession
        {
            get
            {
                if (HttpContext.Current.Session["WebServiceLogLogSession"] == null)
                {
                    return null;
                }
                else
                {
                    // Hands back the stored object itself, so changes made to it are seen by later
                    // reads; an object of another type under this key makes the cast throw.
                    return (WebserviceLogModel)HttpContext.Current.Session["WebServiceLogLogSession"];
                }
            }
            set
            {
                // Assigning null makes the getter return null again.
                HttpContext.Current.Session["WebServiceLogLogSession"] = value;
            }
        }
    }
}
