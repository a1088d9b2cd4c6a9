<%@ Page Language="C#" AutoEventWireup="true" CodeFile="home.aspx.cs" Inherits="home" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Online Hospital Directory</title>
    <script type="text/javascript">
        function chk_pid_blank() {
            if (document.getElementById("txtpid").value == "") {
                alert("Please enter the patient ID.");
                return false;
            }
            return true;
        }
        function chk() {
            var box = document.getElementById("txtpid");
            box.value = box.value.toUpperCase();
            return true;
        }
        function Chat_window() {
            window.open("customer_care_chat.aspx", "chat", "width=420,height=520");
        }
        function OpenPostMessage(kind) {
            window.open("post_message.aspx?type=" + kind, "post_message", "width=520,height=420");
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <div>
        <asp:LinkButton ID="lk_home" runat="server" OnClick="lk_home_Click">Home</asp:LinkButton> |
        <asp:LinkButton ID="lk_about" runat="server" OnClick="lk_about_Click">About Us</asp:LinkButton> |
        <asp:LinkButton ID="lk_feature" runat="server" OnClick="lk_feature_Click">Features</asp:LinkButton> |
        <asp:LinkButton ID="lk_contact" runat="server" OnClick="lk_contact_Click">Contact Us</asp:LinkButton> |
        <asp:LinkButton ID="lk_blood" runat="server" OnClick="lk_blood_Click">Blood Bank</asp:LinkButton> |
        <a id="lk_care" runat="server" href="#">Customer Care</a>
    </div>
    <div>
        <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click">Department Login</asp:LinkButton> |
        <asp:LinkButton ID="LinkButton2" runat="server" OnClick="LinkButton2_Click">Hospital Registration</asp:LinkButton> |
        <asp:LinkButton ID="LinkButton3" runat="server" OnClick="LinkButton3_Click">About Online Hospital</asp:LinkButton> |
        <asp:LinkButton ID="LinkButton4" runat="server" OnClick="LinkButton4_Click">Control Panel</asp:LinkButton> |
        <asp:LinkButton ID="LinkButton5" runat="server" OnClick="LinkButton5_Click">Help</asp:LinkButton>
    </div>
    <div>
        <asp:LinkButton ID="lk_pa" runat="server" OnClick="lk_pa_Click">Post Advertisement</asp:LinkButton> |
        <asp:LinkButton ID="lk_ps" runat="server" OnClick="lk_ps_Click">Post Suggestion</asp:LinkButton> |
        <asp:LinkButton ID="lk_hr" runat="server" OnClick="lk_hr_Click">Hospital Recruitment</asp:LinkButton> |
        <asp:LinkButton ID="lk_pb" runat="server" OnClick="lk_pb_Click">Post Blood Requirement</asp:LinkButton>
    </div>
    <div id="DivAdd" runat="server">
        <marquee><asp:Label ID="lbl_add" runat="server" /></marquee>
    </div>
    <h3>Find a hospital</h3>
    Country:
    <asp:DropDownList ID="drdwcountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drdwcountry_SelectedIndexChanged">
        <asp:ListItem>Select Country</asp:ListItem>
        <asp:ListItem>India</asp:ListItem>
        <asp:ListItem>Nepal</asp:ListItem>
    </asp:DropDownList>
    <asp:DropDownList ID="drp_speciality" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drp_speciality_SelectedIndexChanged">
        <asp:ListItem>Select Speciality</asp:ListItem>
        <asp:ListItem>Cardiology</asp:ListItem>
        <asp:ListItem>Neurology</asp:ListItem>
        <asp:ListItem>Child Care</asp:ListItem>
    </asp:DropDownList>
    <asp:LinkButton ID="lk_normal_search" runat="server" OnClick="lk_normal_search_Click">Search by location</asp:LinkButton>
    <table id="tbl_state" runat="server">
        <tr><td>States</td></tr>
        <tr><td>
            <asp:Label ID="lblstate_msg" runat="server" />
            <asp:DataList ID="dl_state" runat="server" RepeatColumns="4" OnItemCommand="dl_state_itemcommand">
                <ItemTemplate><asp:LinkButton ID="lk_state" runat="server" Text='<%# Eval("State_nm") %>' /> (<%# Eval("hospital_no") %>)</ItemTemplate>
            </asp:DataList>
            <asp:DataList ID="dl_state_speciality" runat="server" RepeatColumns="4" OnItemCommand="dl_state_speciality_itemcommand">
                <ItemTemplate><asp:LinkButton ID="lk_state" runat="server" Text='<%# Eval("State_nm") %>' /> (<%# Eval("hospital_no") %>)</ItemTemplate>
            </asp:DataList>
        </td></tr>
    </table>
    <table id="tbl_dist" runat="server">
        <tr><td>Districts</td></tr>
        <tr><td>
            <asp:Label ID="lbldist_msg" runat="server" />
            <asp:DataList ID="dl_district" runat="server" RepeatColumns="4" OnItemCommand="dl_district_itemcommand">
                <ItemTemplate><asp:LinkButton ID="lk_district" runat="server" Text='<%# Eval("Dist_nm") %>' /> (<%# Eval("hospital_no") %>)</ItemTemplate>
            </asp:DataList>
            <asp:DataList ID="dl_dist_speciality" runat="server" RepeatColumns="4" OnItemCommand="dl_district_speciality_itemcommand">
                <ItemTemplate><asp:LinkButton ID="lk_district" runat="server" Text='<%# Eval("Dist_nm") %>' /> (<%# Eval("hospital_no") %>)</ItemTemplate>
            </asp:DataList>
        </td></tr>
    </table>
    <table id="tbl_hospital" runat="server">
        <tr id="tr_hname" runat="server">
            <td>Hospital</td>
            <td><asp:DropDownList ID="drdwhname" runat="server" AutoPostBack="true" DataTextField="hname" OnSelectedIndexChanged="drdwhname_SelectedIndexChanged" /></td>
        </tr>
    </table>
    <asp:Label ID="Label8" runat="server" ForeColor="Red" />
    <h3>Patient discharge</h3>
    Patient ID:
    <asp:TextBox ID="txtpid" runat="server" />
    <asp:ImageButton ID="btn_search_pid" runat="server" ImageUrl="~/images/search.gif" AlternateText="Search" Width="60" Height="22" OnClick="btn_search_pid_Click" />
</form>
</body>
</html>
