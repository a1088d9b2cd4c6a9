/*
 * Drives home.aspx over HTTP like one browser visitor per test instance: the constructor loads the
 * page, then each postback rebuilds the form from the last page received and replaces both page
 * and response with the server's answer. Tests chain postbacks (country, speciality, state link,
 * district link, hospital) and assert on the rendered HTML or on the 302 Location that ends a
 * flow. Expected names, counts and ids depend on the data loaded into the site's database, so
 * changing that data means changing these assertions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Drives home.aspx on the running site (run.sh test) as a browser does: GET, then postbacks.
public class HomeTests
{
    /// <summary>
    /// HOSPITAL_URL replaces only the scheme, host and port; the page path is appended, so a
    /// trailing slash in the variable gives a double slash.
    /// </summary>
    static readonly string Url = (Environment.GetEnvironmentVariable("HOSPITAL_URL") ?? "http://127.0.0.1:8080") + "/home.aspx";
    /// <summary>
    /// Redirects are not followed so that Redirect can read the 302 and its Location header; the
    /// cookie container keeps this instance's cookies across its postbacks.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
    string page;
    HttpResponseMessage response;

    /// <summary>
    /// Every test starts from a fresh GET, so page already holds the hidden fields that the first
    /// Post sends back.
    /// </summary>
    public HomeTests()
    {
        Get();
    }

    void Get()
    {
        response = client.GetAsync(Url).Result;
        page = response.Content.ReadAsStringAsync().Result;
    }

    // Posts the form as it stands, as __doPostBack(target) or as a click on the image button when target is null.
    void Post(string target, string field = null, string value = null)
    {
        var form = new Dictionary<string, string>();
        // Only inputs whose type attribute comes first and is hidden or text are picked up; a
        // missing value attribute gives an empty string, because a failed group match yields "".
        foreach (Match input in Regex.Matches(page, "<input type=\"(?:hidden|text)\"[^>]*>"))
            form[Regex.Match(input.Value, "name=\"([^\"]+)\"").Groups[1].Value] =
                WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        // Singleline lets the lazy .*? span line breaks, so each match runs from one select's
        // opening tag to its own closing tag.
        foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            // With no selected option the first one is posted, as a browser does for a
            // single-choice list; a select with no options is left out of the form.
            if (!option.Success) option = Regex.Match(select.Value, "<option value=\"([^\"]*)\"");
            if (option.Success) form[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Value);
        }
        // A click on an image button is sent as its name with .x and .y coordinates (any point,
        // here 5,5), with __EVENTTARGET left empty.
        if (target == null) { form["btn_search_pid.x"] = "5"; form["btn_search_pid.y"] = "5"; }
        form["__EVENTTARGET"] = target ?? "";
        // Set last so the changed field overrides whatever value was read from the page.
        if (field != null) form[field] = value;
        response = client.PostAsync(Url, new FormUrlEncodedContent(form)).Result;
        page = response.Content.ReadAsStringAsync().Result;
    }

    // Clicks the link that reads text, as a state or district of a list.
    void Click(string text)
    {
        // Matches only a postback with an empty argument whose HTML-encoded quotes (&#39;)
        // surround the target, followed directly by the link text and closing tag.
        Match link = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + Regex.Escape(text) + "</a>");
        Assert.True(link.Success, "no link " + text);
        Post(link.Groups[1].Value);
    }

    string Redirect()
    {
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        return response.Headers.Location.OriginalString;
    }

    string Hospitals()
    {
        // Gives an empty string when the hospital list is absent, so the Contains checks fail
        // instead of throwing.
        return Regex.Match(page, "<select name=\"drdwhname\".*?</select>", RegexOptions.Singleline).Value;
    }

    [Fact]
    public void HomePageShowsTheAdvertisementLine()
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("<span id=\"lbl_add\">Now listing 7 hospitals in 2 countries: find yours by place or by speciality.</span>", page);
    }

    [Fact]
    public void LocationSearchLeadsToTheHospital()
    {
        Post("drdwcountry", "drdwcountry", "India");
        Assert.Contains(">West Bengal</a> (3)", page);
        Assert.Contains(">Kerala</a> (1)", page);
        // A second visitor with separate cookies chooses Nepal in between; the following Click
        // must still see West Bengal, so one visitor's choice must not leak into another visitor's
        // page.
        new HomeTests().Post("drdwcountry", "drdwcountry", "Nepal"); // another visitor, whose country has one state
        Click("West Bengal");
        Assert.Contains(">Kolkata</a> (2)", page);
        Assert.Contains(">Howrah</a> (1)", page);
        Assert.DoesNotContain("Ernakulam", page);
        Click("Kolkata");
        Assert.Contains(">City Heart Hospital</option>", Hospitals());
        Assert.Contains(">Lake View Clinic</option>", Hospitals());
        Assert.DoesNotContain("Old Town Nursing Home", Hospitals());
        Post("drdwhname", "drdwhname", "Lake View Clinic");
        Assert.Equal("/Show_Hospital_Details.aspx?hid=102&currency=INR", Redirect());
    }

    [Fact]
    public void SpecialitySearchLeadsToTheHospital()
    {
        Post("drdwcountry", "drdwcountry", "India");
        Post("drp_speciality", "drp_speciality", "Cardiology");
        // Choosing Cardiology narrows the counts to hospitals with that speciality: West Bengal
        // drops from 3 to 2, and Howrah below drops to 0.
        Assert.Contains(">West Bengal</a> (2)", page);
        Assert.Contains(">Kerala</a> (1)", page);
        Click("West Bengal");
        Assert.Contains(">Kolkata</a> (2)", page);
        Assert.Contains(">Howrah</a> (0)", page);
        Click("Kolkata");
        Assert.Contains(">City Heart Hospital</option>", Hospitals());
        Assert.Contains(">Lake View Clinic</option>", Hospitals());
        Post("drdwhname", "drdwhname", "City Heart Hospital");
        Assert.Equal("/Show_Hospital_Details.aspx?hid=101&currency=INR", Redirect());
    }

    [Fact]
    public void PatientIdLeadsToTheDischarge()
    {
        // A null target posts as a click on the search image button, carrying the typed patient
        // id.
        Post(null, "txtpid", "PID1001");
        Assert.Equal("/view_discharge_details.aspx?currency=INR&hid=101", Redirect());
        // Reloading resets the form, so the second search does not carry state left by the first.
        Get();
        Post(null, "txtpid", "OID2001");
        Assert.Equal("/outdoor_patient_search_from_home.aspx?OID=OID2001&currency=INR&hid=105", Redirect());
    }

    [Theory]
    [InlineData("PID9999")]
    [InlineData("XID1001")]
    public void UnknownPatientIdReadsWrongId(string id)
    {
        Post(null, "txtpid", id);
        // The failure message is written into the id text box's own value.
        Assert.Contains("value=\"WRONG ID\" name=\"txtpid\"", page);
    }

    [Theory]
    [InlineData("LinkButton1", "/AccountDeptUserid.aspx")]
    [InlineData("LinkButton2", "/Adminresistration.aspx")]
    [InlineData("LinkButton3", "/aboutonlinehospital.aspx")]
    [InlineData("LinkButton4", "/control.aspx")]
    [InlineData("lk_home", "/home.aspx")]
    [InlineData("lk_blood", "https://www.hospital-portal.example/hospital/blood/home.aspx")]
    public void LinksRedirect(string link, string location)
    {
        // No field is changed; the postback names the link as its event target.
        Post(link);
        Assert.Equal(location, Redirect());
    }

    [Theory]
    [InlineData("lk_pa", 1)]
    [InlineData("lk_ps", 2)]
    [InlineData("lk_hr", 3)]
    [InlineData("lk_pb", 4)]
    public void PostMessageLinksOpenTheirPopup(string link, int kind)
    {
        Post(link);
        // These links answer with a page that calls the popup script, not with a redirect.
        Assert.Contains("OpenPostMessage(" + kind + ");", page);
    }

    [Fact]
    public void SingleStateOrDistrictIsPassedOver()
    {
        Post("drdwcountry", "drdwcountry", "Nepal");
        // With only one state there are no state links, and that state's districts are listed at
        // once.
        Assert.DoesNotContain("lk_state", page);
        Assert.Contains(">Kathmandu</a> (1)", page);
        Assert.Contains(">Lalitpur</a> (1)", page);
        Post("drdwcountry", "drdwcountry", "India");
        Click("Kerala");
        // Kerala has a single district, so the district links are skipped and its hospital list is
        // filled directly.
        Assert.DoesNotContain("lk_district", page);
        Assert.Contains(">Backwater Medical Centre</option>", Hospitals());
    }

    [Fact]
    public void NoCountryFindsNoHospital()
    {
        Post("drdwcountry", "drdwcountry", "India");
        // Going back to the placeholder option clears the location search.
        Post("drdwcountry", "drdwcountry", "Select Country");
        Assert.Contains("There Is No Hospital!!!Search Again.", page);
    }

    [Fact]
    public void SpecialityMissingInDistrictFindsNoHospital()
    {
        Post("drdwcountry", "drdwcountry", "India");
        Post("drp_speciality", "drp_speciality", "Cardiology");
        Click("West Bengal");
        Click("Howrah");
        // The empty list shows a single placeholder option instead of hospitals.
        Assert.Contains(">No Hospital Found</option>", Hospitals());
        Assert.Contains("There Is No Hospital!!!Search Again.", page);
    }

    [Fact]
    public void NormalSearchBringsTheLocationListsBack()
    {
        Post("drdwcountry", "drdwcountry", "India");
        Post("drp_speciality", "drp_speciality", "Cardiology");
        // Normal search drops the speciality filter, so West Bengal is counted as 3 again.
        Post("lk_normal_search");
        Assert.Contains(">West Bengal</a> (3)", page);
        Assert.Contains(">Kerala</a> (1)", page);
    }
}
