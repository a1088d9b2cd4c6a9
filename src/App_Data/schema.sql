create table tblCountry (Count_id int primary key, Country nvarchar(50));
create table tblState (State_id int primary key, Count_id int, State_nm nvarchar(50), hospital_no int,
    Cardiology int, Neurology int, [Child Care] int);
create table tblDistrict (Dist_id int primary key, Count_id int, State_id int, Dist_nm nvarchar(50), hospital_no int,
    Cardiology int, Neurology int, [Child Care] int);
create table administrator (hid int primary key, hname nvarchar(100), country nvarchar(50), state nvarchar(50),
    district nvarchar(50), avail nvarchar(3), currency nvarchar(10));
create table dept (hname nvarchar(100), Country nvarchar(50), State_nm nvarchar(50), Dist_nm nvarchar(50),
    deptname nvarchar(50), status int);
create table patient (pid nvarchar(20) primary key, hid int);
create table patientoutd (pid nvarchar(20) primary key, hid int);
create table hospital_marque (state_nm nvarchar(50), hospital_add nvarchar(500));
