-- Stand-in for a run file (.gep, SQLite) of the modelling program that calls the exporter:
-- a classification run, class 1 when x > y, with a training and a testing set. With
-- ProblemCategory set to 4 the same data serves logistic regression.
CREATE TABLE RunParameters(element TEXT, longtextvalue TEXT, intvalue INTEGER);
INSERT INTO RunParameters VALUES
  ('RunName', 'Stub classification run', NULL),
  ('Comments', 'A small run made from the stubs.', NULL),
  ('ProblemCategory', NULL, 1);
CREATE TABLE DataSetColumn(Id INTEGER, OriginalLabel TEXT);
INSERT INTO DataSetColumn VALUES (0, 'x'), (1, 'y'), (2, 'class');
CREATE TABLE OriginalData(row INTEGER, d0 REAL, d1 REAL, d2 INTEGER);
INSERT INTO OriginalData VALUES
  (1, 1, 2, 0), (2, 3, 1, 1), (3, 2, 4, 0), (4, 5, 2, 1),
  (5, 4, 4.5, 0), (6, 3, 2, 1), (7, 1.5, 3, 0), (8, 6, 1, 1);
CREATE TABLE TrainingSet(row INTEGER);
INSERT INTO TrainingSet VALUES (1), (2), (3), (4), (5);
CREATE TABLE TestingSet(row INTEGER);
INSERT INTO TestingSet VALUES (6), (7), (8);
