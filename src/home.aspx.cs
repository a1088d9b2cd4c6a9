/*
 * Drives a public home page where a visitor finds a hospital by drilling down from country to
 * state to district, optionally narrowed to a speciality, or jumps straight to a patient record by
 * typing an ID. Choosing a country starts a cascade: state_id fills a state list, a state click
 * fills districts through distric_name, and a district click fills the hospital dropdown. A level
 * with too few rows is skipped and its status flag is set to 1, so the final hospital query drops
 * that filter. A parallel set of *_speciality methods repeats the same cascade against speciality
 * columns and the dept table. Selections, highlighted indexes and status flags are kept in
 * ViewState so they survive postbacks, and picking a hospital or a known ID redirects to a details
 * page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Drawing;

public partial class home : System.Web.UI.Page
{
    /// <summary>
    /// Backed by ViewState so it survives postbacks, and Convert.ToInt32 turns a missing entry
    /// (null) into 0. A value of 0 means the state list was shown and a state chosen. A value of 1
    /// means the state step was skipped, so the hospital and district queries drop their state
    /// filter.
    /// </summary>
    int state_status { get { return Convert.ToInt32(ViewState["state_status"]); } set { ViewState["state_status"] = value; } }
    /// <summary>
    /// Same ViewState scheme for the district level. 0 means a district list was shown and a
    /// district chosen. 1 means the district step was skipped, so the hospital query drops its
    /// district filter.
    /// </summary>
    int dist_status { get { return Convert.ToInt32(ViewState["dist_status"]); } set { ViewState["dist_status"] = value; } }
    /// <summary>
    /// Item index of the state link currently painted as selected, so the next click can repaint it
    /// black. It is reset to 0 whenever the state list is rebuilt.
    /// </summary>
    int index_state { get { return Convert.ToInt32(ViewState["index_state"]); } set { ViewState["index_state"] = value; } }
    /// <summary>
    /// Item index of the highlighted district link, used and reset the same way as index_state.
    /// </summary>
    int index_dist { get { return Convert.ToInt32(ViewState["index_dist"]); } set { ViewState["index_dist"] = value; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        
        // Turns off caching and keeps the response out of browser history, so the page is
        // requested again rather than served from a stored copy.
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.Cache.SetAllowResponseInBrowserHistory(false);
    if (!Page.IsPostBack)
        {

            // On first load, a session with both hid and ayur_status goes to adminwelcome.
            // Otherwise a stored uname is routed by its first two characters, HC or HP, and any
            // other prefix stays on this page.
            if (Session["hid"] != null && Session["ayur_status"] != null)
            {
                Response.Redirect("adminwelcome.aspx");
            }
            else if (Session["uname"] != null)
            {
                if (Session["uname"].ToString().Substring(0, 2) == "HC")
                {
                    Response.Redirect("hospitalaccountdetails.aspx");
                }
                else if (Session["uname"].ToString().Substring(0, 2) == "HP")
                {
                    Response.Redirect("Admit Patient.aspx");
                }
            }
            // Drops a patient ID left from an earlier search, since btn_search_pid_Click stores
            // one in session.
            if (Session["pid"] != null)
            {
                Session.Remove("pid");
            }
            // The drill-down tables start hidden and only appear once a country is chosen.
            tbl_state.Visible = false;
            tbl_dist.Visible = false;
            tbl_hospital.Visible = false;
            Label8.Visible = false;
            drdwhname.Items.Clear();
            drdwhname.Items.Insert(0, "Select Hospital");
            drdwhname.Enabled = true;
            
            // Fills the banner text in lbl_add, or hides its block when nothing is found.
            hospital_name();
            drp_speciality.Visible = false;
            lk_normal_search.Visible = false;

            
        
        }
        // Wires browser-side functions to the chat link, the ID search button and the ID box.
        // Because the button's handler returns the result of chk_pid_blank, a false result stops
        // the click from posting back.
        lk_care.Attributes.Add("OnClick", "JavaScript:Chat_window()");
        btn_search_pid.Attributes.Add("OnClick", "JavaScript:return chk_pid_blank()");
        txtpid.Attributes.Add("OnMouseOut", "javaScript:return chk()");
         txtpid.Attributes.Add("OnFocusOut", "javaScript:return chk()");
         // Clears the message and restores the ID box colour on every request, so a message only
         // shows for the request that set it.
         Label8.Text = "";
        
        txtpid.ForeColor = Color.Black;

       
    }




    /// <summary>
    /// Returns a value from a up to but not including b, as Random.Next does.
    /// </summary>
    protected int RandomNumber(int a, int b)
    {
        Random rand = new Random();
        return (rand.Next(a, b));
    }

    protected override void OnInit(EventArgs e)
    {

        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    protected void InitializeComponent()
    {

    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Response.Redirect("AccountDeptUserid.aspx");
    }
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
         Response.Redirect("Adminresistration.aspx");
    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
         Response.Redirect("aboutonlinehospital.aspx");
    }
    protected void LinkButton5_Click(object sender, EventArgs e)
    {
    }
    protected void LinkButton4_Click(object sender, EventArgs e)
    {
         Response.Redirect("control.aspx");
    }
    /// <summary>
    /// Resets every search control, covering both the normal and speciality lists, the speciality
    /// choice, the hospital dropdown and the messages, then restarts the cascade for the new
    /// country with state_id. lk_normal_search_Click performs the same reset.
    /// </summary>
    protected void drdwcountry_SelectedIndexChanged(object sender, EventArgs e)
    {
        tbl_hospital.Visible = false;
        tbl_state.Visible = false;
        tbl_dist.Visible = false;
        dl_state_speciality.Visible = false;
        dl_dist_speciality.Visible = false;
        dl_state_speciality.Controls.Clear();
        dl_dist_speciality.Controls.Clear();
        drp_speciality.SelectedIndex = 0;
        lk_normal_search.Visible = false;
        dl_district.Controls.Clear();
        dl_state.Controls.Clear();
        drdwhname.Items.Clear();
        drdwhname.Items.Insert(0, "Select Hospital");
        
        lblstate_msg.Text = "";
        lbldist_msg.Text = "";
        Label8.Text = "";

        state_id();
    }
    /// <summary>
    /// Builds a bracket-quoted SQL column name, doubling any closing bracket inside it. For
    /// example, Eye becomes [Eye] and a]b becomes [a]]b].
    /// </summary>
    private static string speciality_column(string name)
    {
        return "[" + name.Replace("]", "]]") + "]";
    }
    private void state_id()
    {
        lblstate_msg.Text = "";
        tbl_dist.Visible = false;
        dl_state.Controls.Clear();
        index_state = 0;
        index_dist = 0;
        // common.connect supplies the connection string. Each query method opens its own
        // connection and closes it in finally, including after an error.
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        try
        {
            con.Open();
            string query = "select State_nm,hospital_no from tblState where Count_id in(select Count_id from tblCountry where Country=@country)";
            SqlCommand cmd2 = new SqlCommand(query, con);
            // The country is matched by the dropdown's display text, not by its value.
            cmd2.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);
            
            SqlDataAdapter objdata2 = new SqlDataAdapter();
            DataSet state = new DataSet();
            objdata2.SelectCommand = cmd2;
            objdata2.Fill(state);
            // More than one state row shows the list for the user to pick. With one row or none,
            // the state step is skipped: state_status becomes 1 and districts for the whole
            // country load at once. For example, a country with a single state row goes straight
            // to distric_name.
            if (state.Tables[0].Rows.Count > 1)
            {
                tbl_state.Visible = true;
                dl_state.Visible = true;
                dl_state.DataSource = state;
                dl_state.DataBind();
                drp_speciality.Visible = true;
                state_status = 0;
            }
            else
            {
                tbl_state.Visible = false;
                dl_state.Visible = false;
                dl_state.Controls.Clear();
                state_status = 1;
                distric_name();
            }
        }
        catch (Exception ex)
        {
            // A failure shows its message in lblstate_msg instead of propagating.
            lblstate_msg.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
    }
    private void hospital_name_bind_dropdown()
    {
        tbl_hospital.Visible = true;
        drdwhname.Items.Clear();
        string s = common.connect();
        string query="";
        // The two status flags pick one of four queries, each adding a state or district filter
        // only where that level was shown and chosen. For example, state_status 1 with dist_status
        // 0 (a single state, several districts) filters by country and district only. Every
        // variant lists only hospitals with avail='Yes'.
        if (dist_status == 0 && state_status == 0)
        {
         query = "select hname from administrator where (country=@country and state=@state and district=@district) and avail='Yes'";
        }
        else if (dist_status == 1 && state_status == 0)
        {
         query = "select hname from administrator where (country=@country and state=@state) and avail='Yes'";
        }
        else if (dist_status == 0 && state_status == 1)
        {
         query = "select hname from administrator where (country=@country and district=@district) and avail='Yes'";
        }
        else if (dist_status == 1 && state_status == 1)
        {
            query = "select hname from administrator where (country=@country) and avail='Yes'";
        }
      
        SqlConnection con = new SqlConnection(s);
        try
        {
         con.Open();
         DataSet group = new DataSet();
         SqlDataAdapter adpt = new SqlDataAdapter(query, con);
         // All three parameters are added whichever query was chosen, and a variant that omits
         // @state or @district simply leaves it unused. A missing ViewState selection is passed as
         // an empty string.
         adpt.SelectCommand.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);
         adpt.SelectCommand.Parameters.AddWithValue("@state", Convert.ToString(ViewState["selectedstate"]));
         adpt.SelectCommand.Parameters.AddWithValue("@district", Convert.ToString(ViewState["selecteddistrict"]));
         adpt.Fill(group);
         if (group.Tables[0].Rows.Count > 0)
         {
             tr_hname.Visible = true;
             drdwhname.DataSource = group;
             drdwhname.DataBind();
             // The placeholder is inserted after DataBind, which would otherwise replace the
             // items. Its index 0 is what drdwhname_SelectedIndexChanged skips.
             drdwhname.Items.Insert(0, new ListItem("Select Hospital", "0"));
             drdwhname.Enabled = true;
             Label8.Text = "";
             drdwhname.Focus();
         }
         else
         {
             // When no hospital matches, the dropdown row is hidden and a message is shown
             // instead.
             tr_hname.Visible = false;
             Label8.Visible = true;
             Label8.Text = "There Is No Hospital!!!Search Again.";

         }
        }
        catch (Exception ex)
        {
            Label8.Visible = true;
            Label8.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
           
    }
    protected void lk_home_Click(object sender, EventArgs e)
    {
        Response.Redirect("home.aspx");
    }
    protected void lk_contact_Click(object sender, EventArgs e)
    {
    }
    protected void lk_about_Click(object sender, EventArgs e)
    {
    }
    protected void lk_feature_Click(object sender, EventArgs e)
    {
    }
    protected void lk_ps_Click(object sender, EventArgs e)
    {
        // Each of these four handlers asks the browser to call OpenPostMessage with a different
        // number once the page loads. They share the key Open, so only one such script is
        // registered per request.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "Open", "<script language=javascript>OpenPostMessage(2);</script>");
    }
    protected void lk_pa_Click(object sender, EventArgs e)
    {
        Page.ClientScript.RegisterStartupScript(this.GetType(), "Open", "<script language=javascript>OpenPostMessage(1);</script>");
    }
    protected void lk_hr_Click(object sender, EventArgs e)
    {
        Page.ClientScript.RegisterStartupScript(this.GetType(), "Open", "<script language=javascript>OpenPostMessage(3);</script>");
    }
    protected void lk_pb_Click(object sender, EventArgs e)
    {
        Page.ClientScript.RegisterStartupScript(this.GetType(), "Open", "<script language=javascript>OpenPostMessage(4);</script>");
    }
    private void hospital_name()
    {
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        
        try
        {
            con.Open();

            // Reads the row whose state_nm is 'Total' and shows its hospital_add text. If there is
            // no row, or any error occurs, the DivAdd block is hidden instead.
            SqlDataAdapter adpt = new SqlDataAdapter("select hospital_add from hospital_marque where state_nm='Total'", con);
            DataSet ds = new DataSet();
            adpt.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_add.Text = ds.Tables[0].Rows[0]["hospital_add"].ToString();
            }
            else
            {
                DivAdd.Visible = false;
            }
        }
        catch (Exception ex)
        {
            DivAdd.Visible = false;
            // The error text is written directly into the response output.
            Response.Write(ex.Message.ToString());
        }
        finally
        {
            con.Close();
        }
    }
    protected void btn_search_pid_Click(object sender, ImageClickEventArgs e)
    {
       
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        // The prefix of the typed ID picks the table: PID looks in patient, OID looks in
        // patientoutd, and anything else puts WRONG ID into the box. The comparison is ordinal, so
        // lowercase prefixes are rejected.
        if (txtpid.Text.StartsWith("PID", StringComparison.Ordinal))
        {
        try
        {
            con.Open();
                     string pid_query = "select hid from patient where pid=@pid";
                    // Only the PID branch keeps the typed ID in session, and Page_Load removes it
                    // again on a later first load.
                    Session["pid"] = txtpid.Text;
                    SqlCommand cmd4 = new SqlCommand(pid_query, con);
                    cmd4.CommandType = CommandType.Text;
                    cmd4.Parameters.AddWithValue("@pid", txtpid.Text);
                    // ExecuteScalar returns null when no patient row matches, which is reported as
                    // WRONG ID in the text box.
                    if (cmd4.ExecuteScalar() != null)
                    {
                        Session["hid"] = cmd4.ExecuteScalar().ToString();

                        // The hid is converted to an int before it goes into the query text. The
                        // hospital's name is then kept in session, and its currency is passed on
                        // in the query string.
                        string hospital_query = "select currency,hname from administrator where hid=" + System.Convert.ToInt32(Session["hid"].ToString());

                        SqlCommand cmd2 = new SqlCommand(hospital_query, con);
                        cmd2.CommandType = System.Data.CommandType.Text;
                        SqlDataAdapter adpt2 = new SqlDataAdapter();
                        DataSet ds2 = new DataSet();
                        adpt2.SelectCommand = cmd2;
                        adpt2.Fill(ds2);
                        string cur1 = ds2.Tables[0].Rows[0]["currency"].ToString();
                        Session["hosname"] = ds2.Tables[0].Rows[0]["hname"].ToString();
                        Response.Redirect("view_discharge_details.aspx?currency=" + cur1 + "&hid=" + Session["hid"].ToString());
                    }
                    else
                    {
                        txtpid.Text = "WRONG ID";
                    }
        }
        catch (Exception ex)
        {
            Label8.Visible = true;
            Label8.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
        }
        else if (txtpid.Text.StartsWith("OID", StringComparison.Ordinal))
        {
        try
        {
            con.Open();
                    string oid_query = "select hid from patientoutd where pid=@pid";
                    SqlCommand cmd1 = new SqlCommand(oid_query, con);
                    cmd1.CommandType = CommandType.Text;
                    cmd1.Parameters.AddWithValue("@pid", txtpid.Text);
                    if (cmd1.ExecuteScalar() != null)
                    {
                        Session["hid"] = cmd1.ExecuteScalar().ToString();

                        string hospital_query = "select currency,hname from administrator where hid=" + System.Convert.ToInt32(Session["hid"].ToString());

                        SqlCommand cmd = new SqlCommand(hospital_query, con);
                        cmd.CommandType = System.Data.CommandType.Text;
                        SqlDataAdapter adpt = new SqlDataAdapter();
                        DataSet ds = new DataSet();
                        adpt.SelectCommand = cmd;
                        adpt.Fill(ds);
                        string cur = ds.Tables[0].Rows[0]["currency"].ToString();
                        Session["hosname"] = ds.Tables[0].Rows[0]["hname"].ToString();
                        // The outdoor branch passes the typed ID itself as OID in the query string
                        // rather than through session.
                        Response.Redirect("outdoor_patient_search_from_home.aspx?OID=" + txtpid.Text + "&currency=" + cur + "&hid=" + Session["hid"].ToString());
                    }
                    else
                    {
                        txtpid.Text = "WRONG ID";
                    }
        }
        catch (Exception ex)
        {
            Label8.Visible = true;
            Label8.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
            
        
        }
            else
        {
            txtpid.Text = "WRONG ID";
        }

    }

    protected void dl_state_itemcommand(object source, DataListCommandEventArgs e)
    {
        // The clicked link is painted LightCoral and the previously highlighted one, at
        // index_state, is painted back to Black; index_state then points at the new link. The
        // link's text becomes the selected state used by the later district and hospital queries.
        LinkButton lb = (LinkButton)dl_state.Items[e.Item.ItemIndex].FindControl("lk_state");
        LinkButton lb1 = (LinkButton)dl_state.Items[index_state].FindControl("lk_state");
        lb1.ForeColor=System.Drawing.Color.Black;        
        lb.ForeColor =System .Drawing.Color .LightCoral ;
        index_state = e.Item.ItemIndex;
           
        ViewState["selectedstate"]=lb.Text;
        tbl_hospital.Visible = false;
        // Loads districts for the chosen state, and hides the speciality lists so only the normal
        // cascade is visible.
        distric_name();
        dl_state_speciality.Visible = false;
        dl_dist_speciality.Visible = false;
        dl_state_speciality.Controls.Clear();
        dl_dist_speciality.Controls.Clear();
    }
    private void distric_name()
    {
        lbldist_msg.Text = "";
        dl_district.Controls.Clear();
        index_dist = 0;
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        try
        {
            string query="";
            
            con.Open();
            // With state_status 0, districts are limited to the selected state. With 1 (state step
            // skipped), every district in the country is listed, and @state is still added but
            // unused.
            if (state_status == 0)
            {
                query = "select Dist_nm,hospital_no from tblDistrict where Count_id in(select Count_id from tblCountry where Country=@country) and State_id in(select State_id from tblState where State_nm=@state)";
            }
            else if (state_status == 1)
            {
                query = "select Dist_nm,hospital_no from tblDistrict where Count_id in(select Count_id from tblCountry where Country=@country)";
            }
                
            SqlCommand cmd2 = new SqlCommand(query, con);
            cmd2.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);
            cmd2.Parameters.AddWithValue("@state", Convert.ToString(ViewState["selectedstate"]));
            
            SqlDataAdapter objdata2 = new SqlDataAdapter();
            DataSet dist = new DataSet();
            objdata2.SelectCommand = cmd2;
            objdata2.Fill(dist);
            // As with states, more than one row shows the list. One row or none skips the district
            // step, sets dist_status to 1 and binds the hospital dropdown straight away.
            if (dist.Tables[0].Rows.Count > 1)
            {
                dl_district.Visible = true;
                dl_district.DataSource = dist;
                dl_district.DataBind();
                tbl_dist.Visible = true;
                drp_speciality.Visible = true;
                dist_status = 0;
            }
            else
            {
                dl_district.Visible = false;
                tbl_dist.Visible = false;
                dist_status = 1;
                hospital_name_bind_dropdown();
            }
        }
        catch (Exception ex)
        {
            lbldist_msg.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
    }
    /// <summary>
    /// Uses the same highlight and selection handling as dl_state_itemcommand, storing the district
    /// in ViewState and binding hospitals filtered by it.
    /// </summary>
    protected void dl_district_itemcommand(object source, DataListCommandEventArgs e)
    {
        LinkButton lb = (LinkButton)dl_district.Items[e.Item.ItemIndex].FindControl("lk_district");
        LinkButton lb1 = (LinkButton)dl_district.Items[index_dist].FindControl("lk_district");
        lb1.ForeColor = System.Drawing.Color.Black;
        lb.ForeColor = System.Drawing.Color.LightCoral;
         index_dist = e.Item.ItemIndex;
        ViewState["selecteddistrict"] = lb.Text;

        tbl_hospital.Visible = true;
        hospital_name_bind_dropdown();
        dl_state_speciality.Visible = false;
        dl_dist_speciality.Visible = false;
        dl_state_speciality.Controls.Clear();
        dl_dist_speciality.Controls.Clear();

    }

    protected void drdwhname_SelectedIndexChanged(object sender, EventArgs e)
    {
        
        // Index 0 is the placeholder, so only a real hospital choice goes on to the lookup.
        if (drdwhname.SelectedIndex > 0)
        {
         string s = common.connect();
         // Looks up the hospital by its display name, and if several rows share the name the first
         // one returned is used. If none match, Rows[0] throws and the message appears in Label8.
         string query = "select hid,currency from administrator where hname=@hname and avail='Yes'";
         SqlConnection con = new SqlConnection(s);
         try
         {
             con.Open();
             SqlCommand cmd1 = new SqlCommand(query, con);
             cmd1.CommandType = System.Data.CommandType.Text;
             cmd1.Parameters.AddWithValue("@hname", drdwhname.SelectedItem.Text);
             SqlDataAdapter adpt = new SqlDataAdapter();
             DataSet ds = new DataSet();
             adpt.SelectCommand = cmd1;
             adpt.Fill(ds);
             string hid = ds.Tables[0].Rows[0]["hid"].ToString();
             string cur = ds.Tables[0].Rows[0]["currency"].ToString();
             Response.Redirect("Show_Hospital_Details.aspx?hid=" + hid + "&currency=" + cur);
            
         }
         catch (Exception ex)
         {
             Label8.Visible = true;
             Label8.Text = ex.Message.ToString();
         }
         finally
         {
             con.Close();
         }
        }
     
    }
    protected void drp_speciality_SelectedIndexChanged(object sender,EventArgs e)
    {
        // Index 0 does nothing. Any other speciality hides the normal lists, starts the speciality
        // cascade and shows lk_normal_search for returning to the normal search.
        if (drp_speciality.SelectedIndex != 0)
        {
            tbl_hospital.Visible = false;
            drdwhname.Enabled = true;
            tbl_state.Visible = false;
            tbl_dist.Visible = false;
            state_id_speciality();
            lk_normal_search.Visible = true;
            dl_district.Visible = false;
            dl_state.Visible = false;
            dl_district.Controls.Clear();
            dl_state.Controls.Clear();
        }
    }
    private void state_id_speciality()
    {
        
        index_state = 0;
        index_dist = 0;
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        try
        {
            con.Open();
            // The selected speciality's value names a column of tblState, quoted by
            // speciality_column and read back as hospital_no, so the list binds that column in the
            // field the normal list uses. For example, the value Eye gives select State_nm,[Eye]
            // as hospital_no.
            string query = "select State_nm,"+speciality_column(drp_speciality.SelectedValue)+" as hospital_no from tblState where Count_id in(select Count_id from tblCountry where Country=@country)";
                SqlCommand cmd2 = new SqlCommand(query, con);
                cmd2.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);

                SqlDataAdapter objdata2 = new SqlDataAdapter();
                DataSet state = new DataSet();
                objdata2.SelectCommand = cmd2;
                objdata2.Fill(state);
                // Unlike state_id, a single row is enough to show the list. Only zero rows skip
                // ahead to distric_name_speciality with state_status 1.
                if (state.Tables[0].Rows.Count > 0)
                {
                    tbl_state.Visible = true;
                    dl_state.Visible = false;
                    dl_state_speciality.Visible = true;
                    dl_state_speciality.Controls.Clear();
                    dl_state_speciality.DataSource = state;
                    dl_state_speciality.DataBind();
                    state_status = 0;
                }
                else
                {
                    tbl_state.Visible = false;
                    dl_state_speciality.Visible = false;
                    dl_state_speciality.Controls.Clear();
                    state_status = 1;
                    distric_name_speciality();
                }
        }
        catch (Exception ex)
        {
            lblstate_msg.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
    }
    private void distric_name_speciality()
    {
        index_dist = 0;
        string s = common.connect();
        SqlConnection con = new SqlConnection(s);
        try
        {
            string query = "";
            
            con.Open();
            // The state filter is chosen as in distric_name, and the district column again comes
            // from the speciality's value.
            if (state_status == 0)
            {
                query = "select Dist_nm," + speciality_column(drp_speciality.SelectedValue) + " as hospital_no from tblDistrict where Count_id in(select Count_id from tblCountry where Country=@country) and State_id in(select State_id from tblState where State_nm=@state)";
            }
            else if (state_status == 1)
            {
                query = "select Dist_nm," + speciality_column(drp_speciality.SelectedValue) + " as hospital_no from tblDistrict where Count_id in(select Count_id from tblCountry where Country=@country)";
            }
                
            SqlCommand cmd2 = new SqlCommand(query, con);
            cmd2.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);
            cmd2.Parameters.AddWithValue("@state", Convert.ToString(ViewState["selectedstate"]));
            
            SqlDataAdapter objdata2 = new SqlDataAdapter();
            DataSet dist = new DataSet();
            objdata2.SelectCommand = cmd2;
            objdata2.Fill(dist);
            // Any row shows the list. No rows sets dist_status to 1 and binds the speciality
            // hospitals directly.
            if (dist.Tables[0].Rows.Count > 0)
            {
                tbl_dist.Visible = true;
                dl_dist_speciality.Visible = true;
                dl_dist_speciality.Controls.Clear();
                dl_dist_speciality.DataSource = dist;
                dl_dist_speciality.DataBind();
                dist_status = 0;
            }
            else
            {
                tbl_dist.Visible = false;
                dl_dist_speciality.Visible = false;
                dl_dist_speciality.Controls.Clear();
                dist_status = 1;
                hospital_name_bind_dropdown_speciality();
            }
        }
        catch (Exception ex)
        {
            lbldist_msg.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }
    }
    /// <summary>
    /// Mirrors dl_state_itemcommand for the speciality list, then loads the speciality districts
    /// and hides the normal lists.
    /// </summary>
    protected void dl_state_speciality_itemcommand(object source, DataListCommandEventArgs e)
    {
        LinkButton lb = (LinkButton)dl_state_speciality.Items[e.Item.ItemIndex].FindControl("lk_state");
        LinkButton lb1 = (LinkButton)dl_state_speciality.Items[index_state].FindControl("lk_state");
        lb1.ForeColor = System.Drawing.Color.Black;
        lb.ForeColor = System.Drawing.Color.LightCoral;
        index_state = e.Item.ItemIndex;
        
        ViewState["selectedstate"] = lb.Text;
        tbl_hospital.Visible = false;
        distric_name_speciality();
        dl_district.Visible = false;
        dl_state.Visible = false;
        dl_district.Controls.Clear();
        dl_state.Controls.Clear();
    }
    /// <summary>
    /// Mirrors dl_district_itemcommand, but binds hospitals through the speciality query.
    /// </summary>
    protected void dl_district_speciality_itemcommand(object source, DataListCommandEventArgs e)
    {
        LinkButton lb = (LinkButton)dl_dist_speciality.Items[e.Item.ItemIndex].FindControl("lk_district");
        LinkButton lb1 = (LinkButton)dl_dist_speciality.Items[index_dist].FindControl("lk_district");
        lb1.ForeColor = System.Drawing.Color.Black;
        lb.ForeColor = System.Drawing.Color.LightCoral;
        index_dist = e.Item.ItemIndex;
        ViewState["selecteddistrict"] = lb.Text;

        tbl_hospital.Visible = true;
        hospital_name_bind_dropdown_speciality();
        dl_district.Visible = false;
        dl_state.Visible = false;
        dl_district.Controls.Clear();
        dl_state.Controls.Clear();

    }
    private void hospital_name_bind_dropdown_speciality()
    {
        string s = common.connect();
        string query = "";

        // Uses the same four-way choice on the status flags as hospital_name_bind_dropdown, but
        // queries dept rows with status=1. Their deptname must equal the speciality's display
        // text, while the column lookups above use its value.
        if (dist_status == 0 && state_status == 0)
        {
            query = "select hname from dept where Country=@country and State_nm=@state and Dist_nm=@district and status=1 and deptname=@deptname";
        }
        else if (dist_status == 1 && state_status == 0)
        {
            query = "select hname from dept where Country=@country and State_nm=@state and status=1 and deptname=@deptname";
        }
        else if (dist_status == 0 && state_status == 1)
        {
            query = "select hname from dept where Country=@country and Dist_nm=@district and status=1 and deptname=@deptname";
        }
        else if (dist_status == 1 && state_status == 1)
        {
            query = "select hname from dept where Country=@country and status=1 and deptname=@deptname";
        }

        SqlConnection con = new SqlConnection(s);
        try
        {
            con.Open();
            DataSet group = new DataSet();
            SqlDataAdapter adpt = new SqlDataAdapter(query, con);
            adpt.SelectCommand.Parameters.AddWithValue("@country", drdwcountry.SelectedItem.Text);
            adpt.SelectCommand.Parameters.AddWithValue("@state", Convert.ToString(ViewState["selectedstate"]));
            adpt.SelectCommand.Parameters.AddWithValue("@district", Convert.ToString(ViewState["selecteddistrict"]));
            adpt.SelectCommand.Parameters.AddWithValue("@deptname", drp_speciality.SelectedItem.Text);
            adpt.Fill(group);
            if (group.Tables[0].Rows.Count > 0)
            {
                drdwhname.Visible = true;
                drdwhname.DataSource = group;
                drdwhname.DataBind();
                drdwhname.Items.Insert(0, new ListItem("Select Hospital", "0"));
                drdwhname.Enabled = true;
                Label8.Text = "";
                drdwhname.Focus();
            }
            else
            {
                // With no match, the dropdown keeps a single No Hospital Found entry and is
                // disabled, rather than hidden as in the normal search.
                drdwhname.Items.Clear();
                drdwhname.Items.Insert(0, new ListItem("No Hospital Found", "0"));
                Label8.Visible = true;
                Label8.Text = "There Is No Hospital!!!Search Again.";
                drdwhname.Enabled = false;

            }
        }
        catch (Exception ex)
        {
            Label8.Visible = true;
            Label8.Text = ex.Message.ToString();
        }
        finally
        {
            con.Close();
        }

    }
    /// <summary>
    /// Leaves speciality mode by performing the same reset as drdwcountry_SelectedIndexChanged,
    /// including setting the speciality to index 0, and reruns state_id for the current country.
    /// </summary>
    protected void lk_normal_search_Click(object sender, EventArgs e)
    {

        tbl_hospital.Visible = false;
        tbl_state.Visible = false;
        tbl_dist.Visible = false;
        dl_state_speciality.Visible = false;
        dl_dist_speciality.Visible = false;
        dl_state_speciality.Controls.Clear();
        dl_dist_speciality.Controls.Clear();
        drp_speciality.SelectedIndex = 0;
        lk_normal_search.Visible = false;
        dl_district.Controls.Clear();
        dl_state.Controls.Clear();
        drdwhname.Items.Clear();
        drdwhname.Items.Insert(0, "Select Hospital");

        lblstate_msg.Text = "";
        lbldist_msg.Text = "";
        Label8.Text = "";

        state_id();
    }
  
    /// <summary>
    /// Sends the visitor to an absolute address outside this site.
    /// </summary>
    protected void lk_blood_Click(object sender, EventArgs e)
    {
        Response.Redirect("https://www.hospital-portal.example/hospital/blood/home.aspx");
    }

}
