# The jobs of JOBS.md through HTTP against the running program (./pms.sh test starts it).
import subprocess, uuid, requests

URL = "http://localhost:8080"

def sql(query):
    return subprocess.run(["mysql", "-N", "jallebex", "-e", query], check=True, capture_output=True, text=True).stdout

def login(name, password):
    session = requests.Session()
    return session, session.post(URL + "/Login/Login", data={"UName": name, "Password": password})

def user(*processes, screenshot=""):
    """A normal user with the rows that the monitoring client records, logged in."""
    name = uuid.uuid4().hex[:10]
    sql(f"INSERT INTO Users (UName, Password) VALUES ('{name}', 'pw')")
    for process in processes:
        sql(f"INSERT INTO Processes SELECT NULL, 1, '{process}', '', UserID, NOW(), NOW(), 30, 1, 1, 1, 1, '' FROM Users WHERE UName = '{name}'")
    if screenshot:
        sql(f"INSERT INTO Screenshots SELECT NULL, UserID, '{screenshot}' FROM Users WHERE UName = '{name}'")
    return login(name, "pw")[0], name

def test_login_form_checks_database_once():
    for _ in range(2):
        assert 'name="Password"' in requests.get(URL + "/Login/Login").text
    for table in ["Users WHERE UName = 'Admin'", "Roles", "Permissions", "UserRoles", "RolePermissions"]:
        assert sql("SELECT COUNT(*) FROM " + table) == "1\n", table

def test_login_sends_each_kind_to_its_page():
    assert "Invalid Credentials" in login("Admin", "ADMIN")[1].text
    admin, page = login("Admin", "admin")
    assert page.url.endswith("/Home/Admin") and admin.get(URL + "/Home/NormalUser").url.endswith("/Home/Admin")
    normal = user()[0]
    assert normal.get(URL + "/Home/NormalUser").url.endswith("/Home/NormalUser")
    assert normal.get(URL + "/Home/Admin").url.endswith("/Home/NormalUser")

def test_pages_need_login_and_logout_closes_them():
    assert "Please Login" in requests.get(URL + "/Home/NormalUser").text
    for page in ["Home/CreateClient", "Home/ShowAll", "Group/Group", "Group/Groups", "Group/ShowGroups", "Group/DeleteGroup",
                 "Group/ShowGroup", "Group/GetSubGroupUser/1", "Group/UserInfo/1"]:
        assert requests.get(f"{URL}/{page}").url.endswith("/Login/Login"), page
    session = user()[0]
    assert "Create Client" in session.get(URL + "/Home/CreateClient").text
    session.get(URL + "/Login/Logout")
    assert session.get(URL + "/Home/NormalUser").url.endswith("/Login/Login")

def test_show_all_lists_only_my_processes_and_screenshots():
    session = user("mine1", "mine2", screenshot="image bytes")[0]
    user("theirs")
    page = session.get(URL + "/Home/ShowAll").text
    assert "mine1" in page and "mine2" in page and "theirs" not in page
    assert session.get(URL + page.split('<img src="')[1].split('"')[0]).text == "image bytes"

def test_exports_and_chart_hold_my_processes():
    session = user("editor, pro", "browser")[0]
    csv = session.get(URL + "/Home/listtocsv").text.splitlines()
    assert csv[0].startswith("Id,ProcessId,ProcessName,") and len(csv) == 3 and ',"editor, pro",' in csv[1]
    assert session.get(URL + "/Home/listtoxls").text.count("<td>browser</td>") == 1
    pdf = session.get(URL + "/Home/ExportPDF").content
    assert b"editor" in subprocess.run(["pdftotext", "-", "-"], input=pdf, capture_output=True).stdout
    assert session.get(URL + "/Home/GetChart").content.startswith(b"\x89PNG")
    assert '<img src="/Home/GetChart"' in session.get(URL + "/Home/Dashboard").text

def create_group(session, name, parent=""):
    return session.post(URL + "/Group/CreateGroup", data={"GroupName": name, "ParentGID": parent}).text.split("GID ")[1].split(",")[0]

def test_groups_subgroups_members_and_supervisors():
    session, name = user()
    gid = create_group(session, "team" + name)
    create_group(session, "sub" + name, gid)
    for page in ["Group", "Groups", "ShowGroups", "ShowGroup"]:
        assert "team" + name in session.get(f"{URL}/Group/{page}").text, page
    members = session.get(f"{URL}/Group/GetSubGroupUser/{gid}").text
    assert "sub" + name in members and f">{name}</a>" in members
    link = URL + members.split('href="')[-1].split('"')[0]
    assert "User " + name in session.get(link).text
    outsider = user()[0]
    assert name not in outsider.get(link).text + outsider.get(f"{URL}/Group/GetSubGroupUser/{gid}").text
    member, member_name = user()
    sql(f"INSERT INTO UserGroup SELECT UserID, {gid}, 1 FROM Users WHERE UName = '{member_name}'")
    assert "team" + name in member.get(URL + "/Group/ShowGroups").text and "team" + name not in member.get(URL + "/Group/Group").text

def test_group_without_name_is_not_stored():
    session, name = user()
    assert "Error in Group Creation" in session.post(URL + "/Group/CreateGroup", data={"GroupName": ""}).text
    assert sql(f"SELECT COUNT(*) FROM GroupInfo WHERE CreatedBy = '{name}'").strip() == "0"

def test_only_the_creator_deletes_a_group():
    owner, other = user()[0], user()[0]
    gid = create_group(owner, "doomed")
    assert "Group Deletion error" in other.post(URL + "/Group/DeleteGroup", data={"GID": gid}).text
    assert "Group Deleted" in owner.post(URL + "/Group/DeleteGroup", data={"GID": gid}).text
