-- Схема базы (SQLite): Company.Id и Staff.Id нумеруются триггерами по rowid
CREATE TABLE Company (
    Id INTEGER,
    NameCompany VARCHAR(50) NOT NULL PRIMARY KEY,
    AddressCompany VARCHAR(70) NOT NULL
);
CREATE TRIGGER CompanyId AFTER INSERT ON Company BEGIN
    UPDATE Company SET Id = NEW.rowid WHERE rowid = NEW.rowid;
END;
CREATE TABLE Staff (
    Id INTEGER,
    NameCompany VARCHAR(50) NOT NULL REFERENCES Company (NameCompany),
    NameStaff VARCHAR(50) NOT NULL PRIMARY KEY,
    ContractStatus VARCHAR(30) NOT NULL
);
CREATE TRIGGER StaffId AFTER INSERT ON Staff BEGIN
    UPDATE Staff SET Id = NEW.rowid WHERE rowid = NEW.rowid;
END;
CREATE TABLE Passport (
    Id INTEGER PRIMARY KEY,
    NameStaff VARCHAR(50) NOT NULL REFERENCES Staff (NameStaff),
    LoginStaff VARCHAR(30) NOT NULL,
    PasswordStaff VARCHAR(70) NOT NULL,
    RoleStaff VARCHAR(30) NOT NULL
);
