insert into tblCountry values (1, 'India'), (2, 'Nepal');
insert into tblState values
    (1, 1, 'West Bengal', 3, 2, 1, 0),
    (2, 1, 'Kerala', 1, 1, 0, 1),
    (3, 2, 'Bagmati', 2, 0, 0, 1);
insert into tblDistrict values
    (1, 1, 1, 'Kolkata', 2, 2, 1, 0),
    (2, 1, 1, 'Howrah', 1, 0, 0, 0),
    (3, 1, 2, 'Ernakulam', 1, 1, 0, 1),
    (4, 2, 3, 'Kathmandu', 1, 0, 0, 1),
    (5, 2, 3, 'Lalitpur', 1, 0, 0, 0);
insert into administrator values
    (101, 'City Heart Hospital', 'India', 'West Bengal', 'Kolkata', 'Yes', 'INR'),
    (102, 'Lake View Clinic', 'India', 'West Bengal', 'Kolkata', 'Yes', 'INR'),
    (103, 'Old Town Nursing Home', 'India', 'West Bengal', 'Kolkata', 'No', 'INR'),
    (104, 'Riverside Hospital', 'India', 'West Bengal', 'Howrah', 'Yes', 'INR'),
    (105, 'Backwater Medical Centre', 'India', 'Kerala', 'Ernakulam', 'Yes', 'INR'),
    (106, 'Valley Children Hospital', 'Nepal', 'Bagmati', 'Kathmandu', 'Yes', 'NPR'),
    (107, 'Hillside Hospital', 'Nepal', 'Bagmati', 'Lalitpur', 'Yes', 'NPR');
insert into dept values
    ('City Heart Hospital', 'India', 'West Bengal', 'Kolkata', 'Cardiology', 1),
    ('Lake View Clinic', 'India', 'West Bengal', 'Kolkata', 'Cardiology', 1),
    ('Lake View Clinic', 'India', 'West Bengal', 'Kolkata', 'Neurology', 1),
    ('Riverside Hospital', 'India', 'West Bengal', 'Howrah', 'Cardiology', 0),
    ('Backwater Medical Centre', 'India', 'Kerala', 'Ernakulam', 'Cardiology', 1),
    ('Valley Children Hospital', 'Nepal', 'Bagmati', 'Kathmandu', 'Child Care', 1);
insert into patient values ('PID1001', 101);
insert into patientoutd values ('OID2001', 105);
insert into hospital_marque values ('Total', 'Now listing 7 hospitals in 2 countries: find yours by place or by speciality.');
